using UnityEngine;

/// <summary>
/// An enemy on the field. It keeps its distance to the tank and whether the camera sees it, takes the tank's
/// shots, and hits the tank once a second. At blood 0 it goes back to the pool and frees its slot.
/// </summary>
public class NPC : MonoBehaviour
{
	public float npcDis;

	public bool inScreen;

	private int slot;

	private int npc_id;

	private float blood;

	private float damage;

	private bool boss;

	private float nextHit;

	public void InitData(int slot, int npc_id, float blood, float damage, bool boss)
	{
		this.slot = slot;
		this.npc_id = npc_id;
		this.blood = blood;
		this.damage = damage;
		this.boss = boss;
		this.nextHit = Time.time + 1f;
	}

	private void Update()
	{
		this.npcDis = Vector3.Distance(base.transform.position, PlayerManager.player.position);
		Vector3 screen = Camera.main.WorldToScreenPoint(base.transform.position);
		this.inScreen = screen.z > 0f && screen.x >= 0f && screen.x <= (float)Screen.width && screen.y >= 0f && screen.y <= (float)Screen.height;
		if (UIManager.gameState == UIManager.GameState.run && Time.time > this.nextHit)
		{
			this.nextHit = Time.time + 1f;
			if (!PlayerManager.tankInvincible)
			{
				PlayerManager.playerHP -= this.damage;
			}
		}
	}

	public void Hit(float attack)
	{
		// A boss takes no shots while it is invincible.
		if (this.boss && UIManager.bossInvincible)
		{
			return;
		}
		this.blood -= attack;
		if (this.blood <= 0f)
		{
			base.gameObject.SetActive(false);
		}
	}

	private void OnDisable()
	{
		NPCManager.RemoveSceneNpc(this.slot);
		NPCManager.currentSceneNpcSum--;
	}
}
