/*
 * Drives the kill counters and a boss health bar from EnemiesManager events subscribed in Start.
 * Each enemy death raises both a streak count and a total count, rewrites both texts and restarts
 * a short scale pulse. A player rebirth clears only the streak. When a boss appears, the container
 * is shown and a coroutine scales its first child each frame in proportion to the boss's remaining
 * life, then hides that child once life reaches zero.
 */
using UnityEngine;
using System.Collections;
using EGLib;
using LorriFen.MeldaTor;

namespace LorriFen.MeldaTor {

public class EnemiesHUDController : MonoBehaviour {

	public TextMesh enemyKillCounterText;
	private int _totalEnemyesKillNumber;
	private int _enemyKillNumber;
	private Vector3 _enemyKillInitialScale;

	public GameObject bossHealthContainer;
	private Transform _bossHealth;

	public TextMesh totalEnemyKillCounterText;

	public int enemyKillNumber
	{
		get{
			return _enemyKillNumber;
		}
	}

	void Start () {
		EnemiesManager enemiesManager = EnemiesManager.getInstance ();

		enemiesManager.enemyDeathEvent += enemyDeathHandler;
		enemiesManager.playerRebirthEvent += playerRebirthHandler;
		enemiesManager.bossEnemyAppear += bossEnemyActivatedHandler;

		// The bar is the container's first child, so the container needs at least one child.
		_bossHealth = bossHealthContainer.transform.GetChild (0);
		bossHealthContainer.SetActive (false);

		_enemyKillInitialScale = enemyKillCounterText.transform.localScale;
	}

	private void enemyDeathHandler(EnemyData enemyData = null)
	{
		_enemyKillNumber++;
		_totalEnemyesKillNumber++;

		enemyKillCounterText.text = "(" + _enemyKillNumber.ToString () + ")";
		totalEnemyKillCounterText.text = _totalEnemyesKillNumber.ToString ();
		
		// Stopping by name first restarts the pulse from the initial scale when kills come
		// quickly; a stop by name affects only coroutines started by name, as here.
		StopCoroutine("startCountersAnimation");
		StartCoroutine ("startCountersAnimation");
	}

	private void playerRebirthHandler()
	{
		_enemyKillNumber = 0;
		enemyKillCounterText.text = "(" + _enemyKillNumber.ToString () + ")";
	}

	/// <summary>
	/// Both texts take the streak text's initial scale. Mathf.Lerp(a, b, t) with t = Time.deltaTime
	/// lands near a, not b. With an initial x of 1, an expanded x of 1.3 and a delta of 0.016, the
	/// first loop sets 1.2952. The gap of 0.0048 is under 0.1, so the loop ends after one 0.2 s
	/// wait. The second loop likewise sets 1.0048 for one wait before the scale snaps back to 1.
	/// </summary>
	IEnumerator startCountersAnimation()
	{
		WaitForSeconds waitForSeconds = new WaitForSeconds (0.2f);
		Transform streakCounterTransform = enemyKillCounterText.transform;
		Transform totalCounterTransform = totalEnemyKillCounterText.transform;
		
		streakCounterTransform.localScale = _enemyKillInitialScale;
		totalCounterTransform.localScale = _enemyKillInitialScale;
		
		float lerp;
		Vector3 expandedScale = new Vector3(_enemyKillInitialScale.x * 1.3f, _enemyKillInitialScale.y * 1.3f, _enemyKillInitialScale.z);
		
		while ((expandedScale.x - streakCounterTransform.localScale.x) > 0.1f)
		{
			lerp = Mathf.Lerp(expandedScale.x, streakCounterTransform.localScale.x, Time.deltaTime);
			streakCounterTransform.localScale = new Vector3 (lerp, lerp, _enemyKillInitialScale.z);
			totalCounterTransform.localScale = streakCounterTransform.localScale;

			yield return waitForSeconds;
		}
		
		streakCounterTransform.localScale = expandedScale;
		totalCounterTransform.localScale = expandedScale;
		
		while ((streakCounterTransform.localScale.x - _enemyKillInitialScale.x) > 0.1f)
		{
			lerp = Mathf.Lerp(_enemyKillInitialScale.x, streakCounterTransform.localScale.x, Time.deltaTime);
			streakCounterTransform.localScale = new Vector3 (lerp, lerp, _enemyKillInitialScale.z);
			totalCounterTransform.localScale = streakCounterTransform.localScale;
			
			yield return waitForSeconds;
		}
		
		streakCounterTransform.localScale = _enemyKillInitialScale;
		totalCounterTransform.localScale = _enemyKillInitialScale;
	}

	private void bossEnemyActivatedHandler(BossEnemyData bossData)
	{
		bossHealthContainer.gameObject.SetActive (true);
		StartCoroutine (updateBossHealth (bossData));
	}

	private IEnumerator updateBossHealth(BossEnemyData bossData)
	{
		WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame ();
		float initialXScale = _bossHealth.localScale.x;
		
		while (bossData.currentLive > 0)
		{
			// An initial width of 2 with 30 of 100 life gives 0.6. Widths under 0.05 are held at
			// 0.05.
			float xScale = (initialXScale * bossData.currentLive) / bossData.initialLive;
			_bossHealth.localScale = new Vector3 (xScale < 0.05f? 0.05f: xScale, _bossHealth.localScale.y, 1);

			yield return waitForEndOfFrame;
		}

		finalizeBossHealthSlider ();
	}

	private void finalizeBossHealthSlider()
	{
		_bossHealth.gameObject.SetActive (false);
	}
}
}
