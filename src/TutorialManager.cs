/*
 * Coordinates tutorials: decides which one should run, asks the server to start it, plays it on a
 * lazily created canvas and reports its clear, mirroring each step into the user's tutorial info
 * list. Entry points are CheckMainTutorial, DoTutorial and the UI displayed event, which
 * Initialize subscribes to and Destroy unsubscribes from. playTutorial either resumes a tutorial
 * the user already started or sends a start request, whose handlers then open the canvas.
 * m_currentTutorial is the shared state read by the clear request, its handlers and
 * CheckDungeonCompleteTutorial, so it must be set before RequestTutorialResult runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelbeLor.Library;
using DCCore.Logic;
using DCCore.Network;

//모든 튜토리얼 관리하는매니저
public class TutorialManager : TMonoSingleton<TutorialManager> {
	/// <summary>
	/// Set when a tutorial canvas starts and cleared only by TutorialReset.
	/// </summary>
	public bool isPlayingTutorial;
    public bool isWait;

	private GameObject m_tutorialCanvas;
    private TutorialType m_currentTutorial;
	/// <summary>
	/// Remembers the type sent by RequestTutorialStart so tutorialStartFail, whose callback carries
	/// only the error, can still start it.
	/// </summary>
	private TutorialType m_tempRequestStartTutorial;

	public override void Initialize()
	{
		isPlayingTutorial = false;
		UIManager.UIDisplayedEvent += UIOpenTutorialEvent;

	}

	public override void Destroy()
	{
		UIManager.UIDisplayedEvent -= UIOpenTutorialEvent;
		Destroy(m_tutorialCanvas);
	}

	public TutorialCanvas GetTutorialCanvas()
	{
		if (null != m_tutorialCanvas)
		{
			return m_tutorialCanvas.GetComponent<TutorialCanvas>();
		}

		return null;
	}

    public void RequestTutorialResult(Action afterAction = null, Action<RequestErrorType> failAction = null)
    {
		// The indicator shown here is hidden by the default success and failure handlers; a
		// caller-supplied failAction replaces the default one, so it then has to hide the
		// indicator itself.
		UIIndicator.Display (true);

        TutorialClearRequest request = new TutorialClearRequest();

        request.tutorialId = (uint)m_currentTutorial;

        TMonoSingleton<PlatformManager>.Instance.IgaworksTrackingSession("Tutorial " + m_currentTutorial.ToString());

        Action success = null;

        // With an afterAction, the local record is marked cleared first and the extra step runs
        // only after that, on success.
        if (afterAction == null)
        {
            success = tutorialClearRequestSuccess;
        }
        else
        {
            success = () =>
            {
                tutorialClearRequestSuccess();

                afterAction();
            };
        }

		if ( failAction == null )
        {
            failAction = tutorialClearRequestFailed;
        }

        TMonoSingleton<NetworkManager>.Instance.RequestMessage<TutorialClearRequest>(request, success, failAction);
    }

    public void RequestTutorialStart(TutorialType type)
    {
		UIIndicator.Display (true);

        TutorialStartRequest request = new TutorialStartRequest();

        request.tutorialId = (uint)type;
		m_tempRequestStartTutorial = type;

		TMonoSingleton<NetworkManager>.Instance.RequestMessage<TutorialStartRequest, TutorialStartResult> (request, tutorialStartSuccess, tutorialStartFail);

    }

    public void DoTutorial(TutorialType type, bool isRequest = true)
    {
		if (type == TutorialType.kInvalid)
		{
			return;
		}

		// These three types first offer to skip tutorials; button index 1 sends a skip request and
		// any other button plays the tutorial.
		if (type == TutorialType.kMonsterCardIGrow || type == TutorialType.kMission || type == TutorialType.kMonsterCardSummon)
		{
            PopupViewDelegate alertDelegate = new PopupViewDelegate();

            alertDelegate.ButtonClicked += (buttonIndex) =>
            {
				if (buttonIndex == 1)
				{
                    requestSkipTutorials();
				}
                else
                {
                    playTutorial(type);
                }
            };

            TMonoSingleton<UIManager>.Instance.PopupController.DisplayAlertPopup(TMonoSingleton<LogicDataManager>.Instance.StringBagStorage.GetString("message_skip_tutorial"), true, alertDelegate);
		}
		else
		{
			playTutorial(type);
		}
    }

	private void skipAllTutorials(TutorialType type)
	{
	}

    private void requestSkipTutorials()
    {
		TMonoSingleton<PlatformManager>.Instance.IgaworksTrackingSession("Tutorial Skip");
		UIIndicator.Display (true);

		TutorialSkipRequest request = new TutorialSkipRequest ();

		// On success the server's clear list replaces the local records, and then the main UI's
		// opened handler is invoked again with the new state.
		TMonoSingleton<NetworkManager>.Instance.RequestMessage<TutorialSkipRequest,TutorialSkipResult> (request, (TutorialSkipResult result) => {

			TMonoSingleton<UserManager>.Instance.SetTutorialInfos(result.clearTutorialInfos);

			UIMain uiMain = TMonoSingleton<UIManager>.Instance.GetUI(UIType.kMain) as UIMain;
			uiMain.UIOpenedEvent(UIType.kMain);

			UIIndicator.Display (false);

		},(RequestErrorType error) => {

			UIIndicator.Display (false);

		});
    }

    private void playTutorial(TutorialType type)
    {
		// Indexes the dictionary directly, so a type with no data entry throws.
		TutorialData tutorialData = TMonoSingleton<LogicDataManager>.Instance.TutorialDataStorage.TutorialDataDict [(int)type];

		foreach (TutorialInfo info in TMonoSingleton<UserManager>.Instance.TutorialInfos)
		{
			// A tutorial the user already started is resumed without a new start request; one
			// whose data end is kSucceed is reported as cleared at once instead of being shown.
			if (info.tutorialId == (uint)type && info.state == (uint)TutorialState.kStart)
			{
				m_currentTutorial = type;
				if (tutorialData.end == (int)TutorialClearState.kSucceed)
				{
					RequestTutorialResult();
				}
                else
                {
                    StartTutorial(type);
                }

				return;
			}
		}

        // No started record exists, so the server is asked to start it and the canvas opens from
        // the start handlers.
        RequestTutorialStart(type);
    }

	public void StartTutorial(TutorialType type)
	{
		if (null == m_tutorialCanvas)
		{
			m_tutorialCanvas = InstantiationHelper.Instantiate (TMonoSingleton<ResourceManager>.Instance.Load<GameObject>("Prefabs/TutorialCanvas"));
			setCanvas ();
		}
		// ESC is turned off while a tutorial plays and turned back on by TutorialReset.
		TMonoSingleton<SystemManager>.Instance.UseESCKey = false;

		isPlayingTutorial = true;
		m_tutorialCanvas.GetComponent<TutorialCanvas>().DoTutorial(type);

	}

    private void tutorialStartSuccess(TutorialStartResult tutorialStartResult)
    {
		UIIndicator.Display (false);

        if ( null != tutorialStartResult.material )
        {
            TMonoSingleton<UserManager>.Instance.AddReward(tutorialStartResult.material);
        }

        // The tutorial id comes from the server's result, not from the requested type.
        m_currentTutorial = (TutorialType)tutorialStartResult.tutorial.tutorialId;

		TutorialData tutorialData = TMonoSingleton<LogicDataManager>.Instance.TutorialDataStorage.TutorialDataDict [(int)m_currentTutorial];

        if ( tutorialData.end == (int)TutorialClearState.kSucceed )
        {
            // For kSucceed tutorials the clear is reported first and the canvas starts only after
            // that request succeeds; if it fails, nothing starts.
            RequestTutorialResult( () => {

                StartTutorial(m_currentTutorial);

            });
        }
        else
        {
            StartTutorial(m_currentTutorial);
        }
    }

	private void tutorialStartFail(RequestErrorType error)
    {
		UIIndicator.Display (false);

        // An already-started error is handled like a success: a local kStart record is added and
        // the tutorial starts anyway. Any other error only hides the indicator.
        if ( error == RequestErrorType.TutorialAlreadyStarted )
        {
			TutorialInfo info = new TutorialInfo ();
			info.tutorialId = (uint)m_tempRequestStartTutorial;
			info.state = (uint)TutorialState.kStart;

			TMonoSingleton<UserManager>.Instance.TutorialInfos.Add(info);
			m_currentTutorial = m_tempRequestStartTutorial;
			StartTutorial(m_tempRequestStartTutorial);

			m_tempRequestStartTutorial = TutorialType.kInvalid;
        }
    }

    public bool IsTutorial()
    {
        if( null != m_tutorialCanvas && m_tutorialCanvas.activeSelf )
        {
            return true;
        }
        return false;
    }

	private void setCanvas()
	{
		m_tutorialCanvas.GetComponent<Canvas>().worldCamera = CommonDCUILogic.FindCameraForLayer(m_tutorialCanvas.layer);
	}

    public bool CanPlayTutorial(TutorialType type)
    {
		// PlayerPrefs returns 0 for a missing key, so a type never stored under its enum name
		// counts as playable.
		if( PlayerPrefs.GetInt(type.ToString()) == 0 )
        {
            return true;
        }
        return false;
    }

    public void CheckDungeonCompleteTutorial()
    {
        if( m_currentTutorial == TutorialType.kInvalid )
        {
            return;
        }

		// Data is looked up by the current id modulo 1100, so 1103 reads entry 3 and 5 reads entry
		// 5.
		TutorialData tutorialData = TMonoSingleton<LogicDataManager>.Instance.TutorialDataStorage.TutorialDataDict [(int)m_currentTutorial % 1100];
		// Returns without reporting when the current tutorial is already marked ended, or when any
		// record id above 1100 is reached in the walk.
		foreach (TutorialInfo tutorialInfo in TMonoSingleton<UserManager>.Instance.TutorialInfos) {
            if (tutorialInfo.tutorialId == (uint)m_currentTutorial && tutorialInfo.state == (uint)TutorialState.kEnd)
            {
                return;
            }
            else if( tutorialInfo.tutorialId > 1100 )
            {
                return;  
            }
		}

		// Only tutorials whose end is kOnFinish are cleared from here.
		if (tutorialData.end == (int)TutorialClearState.kOnFinish)
        {   
            RequestTutorialResult();
        }
    }

    public TutorialType CheckUIOpenTutorial(UIType uiType)
    {
		TutorialType tutorialType = TutorialType.kInvalid;
		// Takes the first enum value whose data start is kOnFinish and whose ui_index modulo 100
		// equals the shown UI type; ui_index 205 maps to UIType value 5. Every value other than
		// kInvalid needs a data entry, or the lookup throws.
		foreach ( TutorialType type in Enum.GetValues ( typeof(TutorialType) ) )
		{
			//튜토리얼 구분
            if (type == TutorialType.kInvalid)
            {
                continue;   
            }

			TutorialData tutorialData = TMonoSingleton<LogicDataManager>.Instance.TutorialDataStorage.TutorialDataDict[(int)type];
			UIType tutorialUIType = (UIType)(tutorialData.ui_index % 100);
           
            if (tutorialData.start == (int)TutorialClearState.kOnFinish && tutorialUIType == uiType)
			{
				tutorialType = type;

				break; 
			}
		}

		// A tutorial the user has already ended yields kInvalid, so it is not offered again.
		foreach (TutorialInfo info in TMonoSingleton<UserManager>.Instance.TutorialInfos)
        {
            if (info.tutorialId == (uint)tutorialType && info.state == (uint)TutorialState.kEnd)
            {
                return TutorialType.kInvalid;
            }
        }

		return tutorialType;
	}

	public TutorialType CheckMainTutorial()
	{
		bool isEnable_PVP = TMonoSingleton<LogicDataManager>.Instance.GlobalValueDataStorage.GlobalValueData.pvp_enable_aos == (uint)SimpleOOEnable.kEnable;
		// A user with no tutorial records always starts at kStageStart.
		if (TMonoSingleton<UserManager>.Instance.TutorialInfos.Count == 0)
		{
			return TutorialType.kStageStart;
		}

		TutorialType tutorialType = TutorialType.kInvalid;

		uint isNotClearState = (uint)TutorialState.kStart;
		uint isClearState = (uint)TutorialState.kEnd;
		foreach (TutorialInfo info in TMonoSingleton<UserManager>.Instance.TutorialInfos)
		{
			TutorialType type = (TutorialType)info.tutorialId;
			if (type == TutorialType.kPvP && !isEnable_PVP)
			{
				continue;
			}

			// Walks the records in list order: each ended record whose id is not below the current
			// candidate moves the candidate to the next id, so ended 1001 and 1002 give 1003,
			// while the first started record becomes the candidate and ends the walk. PvP records
			// are ignored while PvP is disabled.
			if ( info.tutorialId >= (uint)tutorialType &&  info.state == isClearState )
			{
				tutorialType = type + 1;
			}
			if (info.state == isNotClearState)
			{
				tutorialType = type;
				break;
			}

		}

		int dataId = (int)tutorialType;
		int minimumMainTutorialId = 1001;

		TutorialData data;

		if ( TMonoSingleton<LogicDataManager>.Instance.TutorialDataStorage.TutorialDataDict.TryGetValue(dataId, out data) ){

			// The candidate is returned only when its data start is 0 and the user's level reaches
			// player_level; ids of 1001 and above are returned only in the game scene.
			if (data.start == 0 &&
				TMonoSingleton<UserManager>.Instance.Level >= data.player_level)
			{
				if ( dataId >= minimumMainTutorialId )
				{
					if ( TMonoSingleton<SceneManager>.Instance.CurrentScene == SceneType.kGame )
					{
						return tutorialType;
					}
				}
				else
				{
					return tutorialType;
				}
			}
		}
		else
		{
			// When the candidate has no data, the first entry in dictionary order whose level
			// requirement is met and which has no user record is returned.
			foreach (KeyValuePair<int, TutorialData> pair in TMonoSingleton<LogicDataManager>.Instance.TutorialDataStorage.TutorialDataDict) {
				
				if ( TMonoSingleton<UserManager>.Instance.Level >= pair.Value.player_level )
				{
					//유저 인포에서 이터레이터돌려서 비교
					TutorialInfo info = TMonoSingleton<UserManager>.Instance.TutorialInfos.Find ((TutorialInfo findInfo) => {
						return findInfo.tutorialId == pair.Key;
					});

					// The PvP tutorial's key stops the whole search when PvP is off.
					if (pair.Key == (int)TutorialType.kPvP && !isEnable_PVP)
					{
						return TutorialType.kInvalid;
					}

					if ( info == null )
					{
						return (TutorialType)pair.Key;
					}

				}
			}
		}

		return TutorialType.kInvalid;
	}

    /// <summary>
    /// Handler for UIManager.UIDisplayedEvent; it plays the tutorial tied to the displayed UI, if
    /// any.
    /// </summary>
    public void UIOpenTutorialEvent( UIType type )
    {
        TutorialType tutorialType = CheckUIOpenTutorial(type);

        if( tutorialType == TutorialType.kInvalid )
        {
            return;
        }

        DoTutorial( tutorialType );
    }

	private void tutorialClearRequestSuccess()
    {
		UIIndicator.Display (false);

        // Marks the current tutorial ended locally, updating its record or adding one;
        // m_currentTutorial is left set.
        if (TMonoSingleton<UserManager>.Instance.TutorialInfos.Find( (TutorialInfo x) => { return x.tutorialId == (uint)m_currentTutorial; } ) != null)
        {
			TMonoSingleton<UserManager>.Instance.TutorialInfos.Find( (TutorialInfo x) => { return x.tutorialId == (uint)m_currentTutorial; } ).state = (uint)TutorialState.kEnd;
        }
        else
        {
			TutorialInfo info = new TutorialInfo();
			info.tutorialId = (uint)m_currentTutorial;
			info.state = (uint)TutorialState.kEnd;

            TMonoSingleton<UserManager>.Instance.TutorialInfos.Add(info);
        }
    }

	private void tutorialClearRequestFailed(RequestErrorType error)
    {
		UIIndicator.Display (false);

		// A cannot-clear error is recorded locally as ended, like a success, and the current
		// tutorial is reset; other errors leave state unchanged.
		if (error == RequestErrorType.TutorialCannotClear )
        {
            if (TMonoSingleton<UserManager>.Instance.TutorialInfos.Find((TutorialInfo x) => { return x.tutorialId == (uint)m_currentTutorial; }) != null)
            {
				TMonoSingleton<UserManager>.Instance.TutorialInfos.Find((TutorialInfo x) => { return x.tutorialId == (uint)m_currentTutorial; }).state = (uint)TutorialState.kEnd;
            }
            else
            {
				TutorialInfo info = new TutorialInfo();
				info.tutorialId = (uint)m_currentTutorial;
				info.state = (uint)TutorialState.kEnd;

				TMonoSingleton<UserManager>.Instance.TutorialInfos.Add(info);
            }

            m_currentTutorial = TutorialType.kInvalid;
        }
    }

	public TutorialType GetCurrentTutorial()
	{
		if (null != m_tutorialCanvas)
		{
			// Reads the type from the canvas object rather than from m_currentTutorial.
			return m_tutorialCanvas.GetComponent<TutorialCanvas>().GetTutorialType();
		}

		return TutorialType.kInvalid;
	}

    public void TutorialReset()
    {
        m_currentTutorial = TutorialType.kInvalid;
        isPlayingTutorial = false;

        TMonoSingleton<SystemManager>.Instance.UseESCKey = true;

        if ( null != m_tutorialCanvas )
        {
            // The canvas is hidden, not destroyed, so the next StartTutorial reuses it instead of
            // instantiating a new one.
            m_tutorialCanvas.gameObject.SetActive(false);
        }
    }
}
