using UnityEngine;

/// <summary>
/// The player's tank. Each battle starts at the attribute's full HP; while the game runs it shoots its target
/// once a second, and at HP 0 the battle is lost.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	public static Transform playerTarget;

	public static float playerHP;

	public static bool tankInvincible;

	public static Transform player;

	private float nextShot;

	private void Awake()
	{
		PlayerManager.player = base.transform;
	}

	private void Start()
	{
		PlayerManager.playerHP = UserData.Instance.player_attribute.hp;
	}

	private void Update()
	{
		if (UIManager.gameState != UIManager.GameState.run)
		{
			return;
		}
		if (PlayerManager.playerHP <= 0f)
		{
			UIManager.UIManagerScript.ShowGameOver(-25f);
		}
		else if (PlayerManager.playerTarget != null && Time.time > this.nextShot)
		{
			this.nextShot = Time.time + 1f;
			PlayerManager.playerTarget.GetComponent<NPC>().Hit(UserData.Instance.player_attribute.attack);
		}
	}
}
