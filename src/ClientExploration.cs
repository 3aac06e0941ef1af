/*
 * Wraps one exploration received from the server with its slot data, its quest data, its expiry
 * converted to DateTime and its state. If the exploration is in progress and not yet expired at
 * construction, a coroutine checks the clock once per second and raises the static ExploreDone
 * event with this object once expiry passes. An exploration already past expiry when built raises
 * nothing.
 */
using System;
using System.Collections;
using DCCore.Logic;
using DCCore.Data;
using DCClient.Data;
using PelbeLor.Library;

public class ClientExploration
{
	public static event Action<ClientExploration> ExploreDone;

	public ExploreInfo info;

	public ExploreData data;

	public ExploreQuestData questData;

	public DateTime expireTime;

	public ExploreState state;

	public ClientMonsterCard[] tempEquippedMonsterCards;

	public bool isTraining;

	public ClientExploration (ExploreInfo info)
	{
		this.info = info;

		data = TMonoSingleton<LogicDataManager>.Instance.ExploreDataStorage.ExploreDataDict [(int)info.slot];
		questData = TMonoSingleton<LogicDataManager>.Instance.ExploreQuestDataStorage.ExploreQuestDataDict [(int)info.dataId];

		// True only for explorations whose time type is based on real time.
		isTraining = (data.time_type == (int)ExploreTimeType.kBasedOnRealTime);

		expireTime = TimeUtility.GetTimeFromTimestamp (info.expireTimstamp);

		state = (ExploreState)info.state;

		ResetTempEquippedMonsterCards ();
		checkExploreDone ();
	}

	public void ResetTempEquippedMonsterCards ()
	{
		// Four empty slots; calling again discards any cards placed earlier.
		tempEquippedMonsterCards = new ClientMonsterCard[4];
	}

	private void checkExploreDone ()
	{
		if (state == ExploreState.kInProgress && expireTime > DateTime.UtcNow) {
			new Task (exploreTimer (), true);
		}
	}

	private IEnumerator exploreTimer ()
	{
		var oneSecond = new UnityEngine.WaitForSeconds (1f);
		while (expireTime > DateTime.UtcNow) {
			yield return oneSecond;
		}
		if (ExploreDone != null) {
			ExploreDone (this);
		}
	}
}
