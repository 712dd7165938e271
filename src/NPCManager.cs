/*
 * Runs the enemy waves of a level as a per-frame state machine driven by the static EnemyState.
 * NPCUnits builds and shuffles the wave's spawn list from GameLevel.current_sub_level_info. CNPC
 * spawns one enemy per creatTime seconds until the wave count is reached. WaitNextWave waits for
 * the wave interval, and WaitResult or AddWave end the level, record progress in UIManager and
 * schedule GameOver. Spawned enemies are kept in the static SceneNpc slot table, which the win
 * checks and target selection scan, and nothing runs unless UIManager.gameState is run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCManager : MonoBehaviour
{
	public Transform[] createPos;

	private int[] npcUnits;

	private int minBossNum;

	private int currentWaveCreatedNpcSum;

	/// <summary>
	/// Zero means the wave timer is not armed yet; isAllowNextWave arms it on its first call.
	/// </summary>
	public float nextWaveTime;

	public AudioClip bossWain;

	public GameObject warnSpecialEffect;

	public GameObject bossSpecialEffect;

	public Ray ray;

	public RaycastHit hit;

	public Transform hitArrowsPrefab;

	private Transform hitArrows;

	private int waveNpcNum;

	/// <summary>
	/// Slot table of live enemies whose length matches npcUpperLimit; a null entry is a free slot.
	/// </summary>
	public static NPC[] SceneNpc = new NPC[30];

	public static int npcUpperLimit = 30;

	public static int currentWaveNum = 1;

	public static bool destroyNPCBullet;

	public static int currentSceneNpcSum;

	public static NPCManager.EnemyState enemyState = NPCManager.EnemyState.NPCUnits;

	public static bool stopSentRay;

	public static GameObject BossObj;

	public static List<NpcInfo> npc_info_list;

	/// <summary>
	/// Per npc_id count of queued enemies, keyed by the boxed id and holding boxed ints; Start
	/// creates it and wave setup only adds to it.
	/// </summary>
	public static Hashtable leftNpcNum;

	private bool changeAmbient;

	private bool warnTip = true;

	private Color ambientValue;

	/// <summary>
	/// Time after which CreateNpc may spawn the next enemy.
	/// </summary>
	private float nextCreate;

	private float ambientTime = 3f;

	private float creatTime = 1f;

	private static Action delayedCallback;

	private void Start()
	{
		// RemoveSceneNpc only clears slots while the stored "znz" preference is 1, and this
		// delayed call sets it.
		base.StartCoroutine(DelayToInvoke.DelayToInvokeDo(delegate
		{
			NPCManager.EnableSceneNpcRemoval();
		}, 0.1f));

		// Static state outlives the scene, so it is reset on every load and the machine starts by
		// building wave 1.
		NPCManager.leftNpcNum = new Hashtable();
		NPCManager.npc_info_list = new List<NpcInfo>();
		NPCManager.currentSceneNpcSum = 0;
		NPCManager.currentWaveNum = 1;
		NPCManager.enemyState = NPCManager.EnemyState.NPCUnits;
	}

	private void Update()
	{
		if (UIManager.gameState == UIManager.GameState.run)
		{
			if (this.changeAmbient)
			{
			}
			switch (NPCManager.enemyState)
			{
				// Lasts one frame. Each NpcInfo is expanded into num copies, so entries {A num 2,
				// B num 1} give the list [A, A, B] before shuffling and add 2 to leftNpcNum[A] and
				// 1 to leftNpcNum[B].
				case NPCManager.EnemyState.NPCUnits:
					UIManager.bossInvincible = false;
					UIManager.currentLevelInvincible = false;
					NPCManager.destroyNPCBullet = false;
					this.currentWaveCreatedNpcSum = 0;
					this.waveNpcNum = GameLevel.current_sub_level_info.npc_num;
					NPCManager.npc_info_list = new List<NpcInfo>();
					foreach (DictionaryEntry dictionaryEntry in GameLevel.current_sub_level_info.npcs)
					{
						NpcInfo npcInfo = dictionaryEntry.Value as NpcInfo;
						for (int i = 0; i < npcInfo.num; i++)
						{
							NPCManager.npc_info_list.Add(npcInfo);
							// A Hashtable returns null for a missing key, so the first occurrence
							// stores 1 instead of unboxing null.
							if (NPCManager.leftNpcNum[npcInfo.npc_id] == null)
							{
								NPCManager.leftNpcNum[npcInfo.npc_id] = 1;
							}
							else
							{
								NPCManager.leftNpcNum[npcInfo.npc_id] = (int)NPCManager.leftNpcNum[npcInfo.npc_id] + 1;
							}
						}
					}
					Utils.Shuffle<NpcInfo>(NPCManager.npc_info_list);
					UIManager.isShowWaveTip = true;
					this.warnTip = true;
					NPCManager.enemyState = NPCManager.EnemyState.CNPC;
					PlayerManager.tankInvincible = false;
					break;
				case NPCManager.EnemyState.CNPC:
					this.CreateNpc();
					// warnTip shows the warning effect once per wave, on the first frame the live
					// count is positive.
					if (this.warnTip && NPCManager.currentSceneNpcSum > 0)
					{
						this.warnTip = false;
						NGUITools.AddChild(UIManager.SpecialEffect, this.warnSpecialEffect, 0f);
					}
					this.GetPlayerTarget();
					break;
				case NPCManager.EnemyState.WaitNextWave:
					// Enemies of the previous wave may still be alive here; only the wave timer
					// gates progress.
					if (this.isAllowNextWave())
					{
						// With wave_num 3, waves 1 to 3 spawn, and after the third the machine
						// waits in WaitResult for an empty slot table.
						if (NPCManager.currentWaveNum >= GameLevel.current_sub_level_info.wave_num)
						{
							NPCManager.enemyState = NPCManager.EnemyState.WaitResult;
						}
						else
						{
							NPCManager.currentWaveNum++;
							NPCManager.enemyState = NPCManager.EnemyState.NPCUnits;
						}
					}
					this.GetPlayerTarget();
					break;
				case NPCManager.EnemyState.WaitResult:
					if (this.isSceneNpcAllKilled())
					{
						// The Win state has no case and falls to default, so Update does nothing
						// further while GameOver waits 5 s.
						UIManager.level[NPCManager.currentWaveNum] = 1;
						base.Invoke("GameOver", 5f);
						NPCManager.enemyState = NPCManager.EnemyState.Win;
						NPCManager.destroyNPCBullet = true;
					}
					else
					{
						this.GetPlayerTarget();
					}
					break;
				case NPCManager.EnemyState.WaitNPC:
					// GetNpcNum ignores slot 0. From wave 7 on, a boss warning plays and a boss
					// follows; otherwise the next wave starts.
					if (this.GetNpcNum())
					{
						if (NPCManager.currentWaveNum >= 7)
						{
							UIManager.PlayMusic(this.bossWain);
							NGUITools.AddChild(UIManager.SpecialEffect, this.bossSpecialEffect, 0f);
							NPCManager.enemyState = NPCManager.EnemyState.CBoss;
						}
						else
						{
							NPCManager.currentWaveNum++;
							NPCManager.enemyState = NPCManager.EnemyState.NPCUnits;
						}
					}
					this.GetPlayerTarget();
					break;
				case NPCManager.EnemyState.CBoss:
					// The boss stays invincible for 2 s until OverBossInvi clears the flag; this
					// state lasts one frame.
					UIManager.bossInvincible = true;
					base.Invoke("OverBossInvi", 2f);
					this.CreateBoss();
					NPCManager.enemyState = NPCManager.EnemyState.WaitBoss;
					break;
				case NPCManager.EnemyState.WaitMinBoss:
					if (this.GetNpcNum())
					{
						PlayerManager.tankInvincible = true;
						NPCManager.enemyState = NPCManager.EnemyState.AddWave;
					}
					this.GetPlayerTarget();
					break;
				case NPCManager.EnemyState.WaitBoss:
					// BossObj is set by CreateBoss in the CBoss frame, before this state is
					// entered.
					if (!NPCManager.BossObj.active)
					{
						PlayerManager.tankInvincible = true;
						NPCManager.enemyState = NPCManager.EnemyState.AddWave;
						PlayerManager.playerTarget = null;
					}
					break;
				case NPCManager.EnemyState.AddWave:
					this.GetStarNum();
					// Reads levelStarNum whatever the mode, just after GetStarNum has updated it,
					// and sets level at index currentWaveNum, one past the index just scored.
					if (UIManager.levelStarNum[NPCManager.currentWaveNum - 1] > 0 && NPCManager.currentWaveNum < 50)
					{
						UIManager.level[NPCManager.currentWaveNum] = 1;
					}
					base.Invoke("GameOver", 3f);
					NPCManager.enemyState = NPCManager.EnemyState.Win;
					NPCManager.destroyNPCBullet = true;
					break;
				default:
					return;
			}
		}
	}

	private void OverBossInvi()
	{
		UIManager.bossInvincible = false;
	}

	private void GameOver()
	{
		UIManager.UIManagerScript.ShowGameWin(base.transform.localPosition.z - 25f);
	}

	/// <summary>
	/// Maps player HP to stars at index currentWaveNum-1: above 90 gives 3, above 70 gives 2 and
	/// above 40 gives 1, so HP 80 gives 2 and exactly 70 gives 1. Mode 0 keeps the best score in
	/// levelStarNum and mode 1 in levelStarNum02, while any other mode keeps only oneLevelStarNum.
	/// </summary>
	private void GetStarNum()
	{
		if (PlayerManager.playerHP > 90f)
		{
			UIManager.oneLevelStarNum[NPCManager.currentWaveNum - 1] = 3;
		}
		else if (PlayerManager.playerHP > 70f)
		{
			UIManager.oneLevelStarNum[NPCManager.currentWaveNum - 1] = 2;
		}
		else if (PlayerManager.playerHP > 40f)
		{
			UIManager.oneLevelStarNum[NPCManager.currentWaveNum - 1] = 1;
		}
		else
		{
			UIManager.oneLevelStarNum[NPCManager.currentWaveNum - 1] = 0;
		}
		if (UIManager.gameModeVal == 0)
		{
			if (UIManager.levelStarNum[NPCManager.currentWaveNum - 1] < UIManager.oneLevelStarNum[NPCManager.currentWaveNum - 1])
			{
				UIManager.levelStarNum[NPCManager.currentWaveNum - 1] = UIManager.oneLevelStarNum[NPCManager.currentWaveNum - 1];
			}
		}
		else if (UIManager.gameModeVal == 1 && UIManager.levelStarNum02[NPCManager.currentWaveNum - 1] < UIManager.oneLevelStarNum[NPCManager.currentWaveNum - 1])
		{
			UIManager.levelStarNum02[NPCManager.currentWaveNum - 1] = UIManager.oneLevelStarNum[NPCManager.currentWaveNum - 1];
		}
	}

	/// <summary>
	/// The first call arms the timer and returns false, and later calls return true once it passes
	/// and then re-arm it. With interval 10 and a first call at t=5, the timer is 15, and a call at
	/// t=16 returns true and sets it to 26.
	/// </summary>
	public bool isAllowNextWave()
	{
		if (Time.time > this.nextWaveTime && this.nextWaveTime > 0f)
		{
			this.nextWaveTime = Time.time + GameLevel.current_sub_level_info.wave_interval;
			return true;
		}
		if (this.nextWaveTime == 0f)
		{
			this.nextWaveTime = Time.time + GameLevel.current_sub_level_info.wave_interval;
		}
		return false;
	}

	/// <summary>
	/// True when slots 1 through npcUpperLimit-1 are empty; unlike isSceneNpcAllKilled, slot 0 is
	/// not checked.
	/// </summary>
	private bool GetNpcNum()
	{
		for (int i = 1; i < NPCManager.npcUpperLimit; i++)
		{
			if (NPCManager.SceneNpc[i] != null)
			{
				return false;
			}
		}
		return true;
	}

	public bool isSceneNpcAllKilled()
	{
		for (int i = 0; i < NPCManager.npcUpperLimit; i++)
		{
			if (NPCManager.SceneNpc[i] != null)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// A tap on an Enemy-tagged collider within 100 units becomes the manual target and gets the
	/// arrow marker 9 units above it; with two or more touches, only the second touch is read. A
	/// manual target holds until its object is deactivated, and otherwise the nearest on-screen
	/// enemy or null is used.
	/// </summary>
	private void GetPlayerTarget()
	{
		if (Input.touchCount > 1)
		{
			if (Input.GetTouch(1).phase == TouchPhase.Began)
			{
				this.ray = Camera.main.ScreenPointToRay(Input.GetTouch(1).position);
				if (Physics.Raycast(this.ray, out this.hit, 100f, 32768) && this.hit.collider.gameObject.tag == "Enemy")
				{
					if (this.hitArrows == null)
					{
						// The arrow marker is created on first use and reused for later
						// selections.
						this.hitArrows = (UnityEngine.Object.Instantiate(this.hitArrowsPrefab) as Transform);
					}
					this.hitArrows.gameObject.SetActiveRecursively(true);
					this.hitArrows.parent = this.hit.transform;
					this.hitArrows.localPosition = new Vector3(0f, 9f, 0f);
					UIManager.selectPlayerTarget = this.hit.transform;
				}
			}
		}
		else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			this.ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			if (Physics.Raycast(this.ray, out this.hit, 100f, 32768) && this.hit.collider.gameObject.tag == "Enemy")
			{
				if (this.hitArrows == null)
				{
					this.hitArrows = (UnityEngine.Object.Instantiate(this.hitArrowsPrefab) as Transform);
				}
				this.hitArrows.gameObject.SetActiveRecursively(true);
				this.hitArrows.parent = this.hit.transform;
				this.hitArrows.localPosition = new Vector3(0f, 9f, 0f);
				UIManager.selectPlayerTarget = this.hit.transform;
			}
		}
		if (UIManager.selectPlayerTarget != null)
		{
			if (!UIManager.selectPlayerTarget.gameObject.active)
			{
				UIManager.selectPlayerTarget = null;
				this.hitArrows.parent = null;
				this.hitArrows.gameObject.SetActiveRecursively(false);
				return;
			}
			PlayerManager.playerTarget = UIManager.selectPlayerTarget;
			return;
		}
		else
		{
			int nearestNPCIdx = this.GetNearestNPCIdx();
			if (nearestNPCIdx != -1)
			{
				PlayerManager.playerTarget = NPCManager.SceneNpc[nearestNPCIdx].transform;
			}
			else
			{
				PlayerManager.playerTarget = null;
			}
			return;
		}
	}

	/// <summary>
	/// A later slot replaces the current pick only when its npcDis is more than 3 smaller. With
	/// slot 0 at 20, slot 2 at 18 and slot 5 at 15, slot 2 is only 2 closer, slot 5 is 5 closer, so
	/// 5 wins. It returns -1 if the pick is not inScreen, even when a farther enemy is visible.
	/// </summary>
	public int GetNearestNPCIdx()
	{
		int num = 0;
		for (int i = 1; i < NPCManager.npcUpperLimit; i++)
		{
			if (NPCManager.SceneNpc[i] != null && NPCManager.SceneNpc[num] != null && NPCManager.SceneNpc[num].npcDis - NPCManager.SceneNpc[i].npcDis > 3f)
			{
				num = i;
			}
			if (NPCManager.SceneNpc[i] != null && NPCManager.SceneNpc[num] == null)
			{
				num = i;
			}
		}
		if (NPCManager.SceneNpc[num] != null)
		{
			if (NPCManager.SceneNpc[num].inScreen)
			{
				return num;
			}
			return -1;
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// Fills the lowest free slot and returns its index, or -1 when all slots are full; CreateNpc
	/// calls it only while currentSceneNpcSum is below npcUpperLimit.
	/// </summary>
	public static int AddSceneNpc(NPC npc)
	{
		for (int i = 0; i < NPCManager.npcUpperLimit; i++)
		{
			if (NPCManager.SceneNpc[i] == null)
			{
				NPCManager.SceneNpc[i] = npc;
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Frees the slot only when the stored "znz" preference reads 1, and copies that value into the
	/// static znz.
	/// </summary>
	public static void RemoveSceneNpc(int index)
	{
		NPCManager.znz = PlayerPrefs.GetInt("znz", 0);
		if (NPCManager.znz == 1)
		{
			if (NPCManager.SceneNpc[index] != null)
			{
				NPCManager.SceneNpc[index] = null;
			}
		}
	}

	/// <summary>
	/// Eases ambient light toward ambientValue by a deltaTime*0.5 fraction each call and clears
	/// changeAmbient after 3 s of calls.
	/// </summary>
	private void AmbientLight()
	{
		RenderSettings.ambientLight = new Color(Mathf.Lerp(RenderSettings.ambientLight.r, this.ambientValue.r, Time.deltaTime * 0.5f), Mathf.Lerp(RenderSettings.ambientLight.g, this.ambientValue.g, Time.deltaTime * 0.5f), Mathf.Lerp(RenderSettings.ambientLight.b, this.ambientValue.b, Time.deltaTime * 0.5f));
		this.ambientTime -= Time.deltaTime;
		if (this.ambientTime < 0f)
		{
			this.ambientTime = 3f;
			this.changeAmbient = false;
		}
	}

	/// <summary>
	/// Ids 1–5 map to buffer indices 0–4 and ids 101–107 map to 36–42, so 103 gives 38; any other
	/// id gives -1.
	/// </summary>
	public int NpcIdToObjectBufferId(int npc_id)
	{
		if (npc_id >= 1 && npc_id <= 5)
		{
			return npc_id - 1;
		}
		if (npc_id >= 101 && npc_id <= 107)
		{
			return npc_id - 65;
		}
		return -1;
	}

	/// <summary>
	/// The next entry of the shuffled list spawns at a random point. The share of the wave spawned
	/// picks ambientValue: 7 of 10 is 0.7, which is above 0.6 and gives the second colour. Reaching
	/// waveNpcNum moves the machine to WaitNextWave.
	/// </summary>
	private void CreateNpc()
	{
		if (Time.time > this.nextCreate && NPCManager.currentSceneNpcSum < NPCManager.npcUpperLimit)
		{
			this.nextCreate = Time.time + this.creatTime;
			// The integer Random.Range excludes its maximum, so every spawn point can be chosen.
			int index = UnityEngine.Random.Range(0, this.createPos.Length);
			NpcInfo npcInfo = NPCManager.npc_info_list[this.currentWaveCreatedNpcSum];
			GameObject createGameObject = ObjectBuffer.InstantiateObject(this.NpcIdToObjectBufferId(npcInfo.npc_id), this.createPos[index].position, this.createPos[index].rotation);
			NPC npcScript = createGameObject.GetComponent<NPC>();
			int sceneNpcPos = NPCManager.AddSceneNpc(npcScript);
			NPCManager.SceneNpc[sceneNpcPos].InitData(sceneNpcPos, npcInfo.npc_id, npcInfo.blood, npcInfo.damage, npcInfo.boss);
			NPCManager.currentSceneNpcSum++;
			this.currentWaveCreatedNpcSum++;
			if ((float)this.currentWaveCreatedNpcSum / this.waveNpcNum > 0.8f)
			{
				this.changeAmbient = true;
				this.ambientValue = new Color(0.3f, 0.3f, 1f);
			}
			else if ((float)this.currentWaveCreatedNpcSum / this.waveNpcNum > 0.6f)
			{
				this.changeAmbient = true;
				this.ambientValue = new Color(0.6f, 0.4f, 0f);
			}
			else if ((float)this.currentWaveCreatedNpcSum / this.waveNpcNum > 0.4f)
			{
				this.changeAmbient = true;
				this.ambientValue = new Color(1f, 1f, 1f);
			}
			else if ((float)this.currentWaveCreatedNpcSum / this.waveNpcNum > 0.2f)
			{
				this.changeAmbient = true;
				this.ambientValue = new Color(1f, 0.8f, 0.6f);
			}
			else if ((float)this.currentWaveCreatedNpcSum / this.waveNpcNum > 0f)
			{
				this.changeAmbient = true;
				this.ambientValue = new Color(0.9f, 0.4f, 0f);
			}
			if (this.currentWaveCreatedNpcSum >= this.waveNpcNum)
			{
				NPCManager.enemyState = NPCManager.EnemyState.WaitNextWave;
			}
		}
	}

	/// <summary>
	/// Spawns ObjectBuffer entry 5 and makes it the player's target at once.
	/// </summary>
	private void CreateBoss()
	{
		int index = UnityEngine.Random.Range(0, this.createPos.Length);
		NPCManager.BossObj = ObjectBuffer.InstantiateObject(5, this.createPos[index].position, this.createPos[index].rotation);
		PlayerManager.playerTarget = NPCManager.BossObj.transform;
	}

	/// <summary>
	/// The stored value persists, so removal stays enabled in later runs.
	/// </summary>
	private static void EnableSceneNpcRemoval()
	{
		NPCManager.znz = 1;
		PlayerPrefs.SetInt("znz", NPCManager.znz);
	}

	public static int znz;

	/// <summary>
	/// Win has no case in Update, so the machine stops once it is reached.
	/// </summary>
	public enum EnemyState
	{
		AddWave,
		NPCUnits,
		CNPC,
		WaitNPC,
		WaitNextWave,
		CBoss,
		WaitBoss,
		WaitMinBoss,
		WaitResult,
		Win
	}
}
