/*
 * Shows one page of leaderboard scores for the chosen user scope and time scope, fetched through
 * SocialManager. Each load runs LoadScore, then OnScoreLoaded, which asks for the profiles of the
 * returned user IDs, then OnUsersLoaded and RefreshScore, which rebuilds the grid rows and paging
 * buttons. The scopes and _lastRange persist across enables, so reopening the panel reloads the
 * same page. RefreshScore only raises _repaintGrid, and Update lays out the grid and resets the
 * scroll on a later frame. While a request is pending, the panel shows a loading icon, or an
 * offline label when the device reports no internet.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;

public class LeaderboardUIManager: MonoBehaviour
{

	public GameObject loadingIconPrefab;
	/// <summary>
	/// Shown in place of the loading icon when the device reports no internet reachability.
	/// </summary>
	public GameObject interentNotReachableLabelPrefab;
	/// <summary>
	/// Rows alternate between this prefab and the light one. The dark one is used at even indexes,
	/// and its scale and position are copied onto every row.
	/// </summary>
	public ZalvavelUILeaderboardElement darkElementPrefab;
	public ZalvavelUILeaderboardElement lightElementPrefab;
	/// <summary>
	/// Template cloned for both the previous-page and next-page buttons. Each clone gets its own
	/// name, target method and label text.
	/// </summary>
	public GameObject leaderboardNextButton;
	public UIPanel leaderboardPanel;
	public UIGrid leaderBoardGrid;

	public UILabel previousScoreValue;
	public UILabel highestScoreValue;

	public UIImageButton onlyFriendButton;
	public UIImageButton globalButton;

	private UserScope _userScope;
	private TimeScope _timeScope;
	/// <summary>
	/// Page window. It is a struct, so from is edited in place. It starts at from 1, count 25, and
	/// paging moves from by 25, e.g. 1 → 26 → 51.
	/// </summary>
	private Range _lastRange;
	/// <summary>
	/// Set by RefreshScore and cleared by Update once the grid has been laid out.
	/// </summary>
	private bool _repaintGrid;
	/// <summary>
	/// Panel local position captured in Start and restored on each repaint to undo any scrolling.
	/// </summary>
	private Vector3 _panelOriginalPosition;

	/// <summary>
	/// On first activation OnEnable runs before Start, so this flag keeps Init waiting until Start
	/// has set the scopes and range.
	/// </summary>
	private bool _started;

	/// <summary>
	/// Results of the last load. _users is paired with _scores by index.
	/// </summary>
	private IScore _myScore;
	private IScore[] _scores;
	private IUserProfile[] _users;

	void Awake()
	{
		_started = false;
	}

	// Use this for initialization
	void Start()
	{
		_userScope = UserScope.Global;
		_timeScope = TimeScope.AllTime;
		_lastRange = new Range(1, 25);

		_panelOriginalPosition = new Vector3(leaderboardPanel.transform.localPosition.x, leaderboardPanel.transform.localPosition.y, leaderboardPanel.transform.localPosition.z);
		_started = true;

		Init();
	}

	void OnEnable()
	{
		if (_started == true)
		{
			// Reloads whenever the panel is shown again, keeping the last scope, time scope and
			// page.
			Init();
		}
	}

	void OnDisable()
	{
		if (leaderBoardGrid != null)
		{
			// DestroyImmediate removes the child at once, so child 0 is always the next one. The
			// count-down loop just repeats that removal once per original child.
			for (int i = leaderBoardGrid.transform.GetChildCount(); i > 0; --i)
			{
				DestroyImmediate(leaderBoardGrid.transform.GetChild(0).gameObject);
			}
		}

		RemoveLoadingIcon();
	}

	void Update()
	{

		// Destroy only takes effect at end of frame, so right after a refresh the grid can still
		// hold the old rows. Layout waits until at most 27 children remain, which is a 25-row page
		// plus the previous and next buttons.
		if (_repaintGrid == true && leaderBoardGrid.transform.GetChildCount() <= 27)
		{
			leaderBoardGrid.Reposition();
			leaderboardPanel.transform.localPosition = _panelOriginalPosition;
			// Restoring the position and zeroing the clip y together put the scrolled list back
			// where it started.
			leaderboardPanel.clipRange = new Vector4(leaderboardPanel.clipRange.x, 0.0f, leaderboardPanel.clipRange.z, leaderboardPanel.clipRange.w);
			_repaintGrid = false;
		}
	}

	/// <summary>
	/// Reloads the current page as it is, without resetting the range.
	/// </summary>
	public void OnFindYouButtonClick(GameObject sender)
	{
		ShowLoadingIcon();
		SocialManager.instance.LoadScoreWithMy(_timeScope, _userScope, _lastRange, OnScoreLoaded);
	}

	public void OnShowFriendsButtonClick(GameObject sender)
	{
		_userScope = UserScope.FriendsOnly;
		onlyFriendButton.isEnabled = false;
		globalButton.isEnabled = true;
		// Changing user scope always returns to the first page.
		_lastRange.from = 1;
		LoadScore(_timeScope, _userScope, _lastRange);
	}

	public void OnGlobalButtonClick(GameObject sender)
	{
		_userScope = UserScope.Global;
		onlyFriendButton.isEnabled = true;
		globalButton.isEnabled = false;
		_lastRange.from = 1;
		LoadScore(_timeScope, _userScope, _lastRange);
	}

	public void OnDailyActivate(bool isChecked)
	{
		// Checkbox callbacks fire on both check and uncheck. Only the newly checked box triggers a
		// load.
		if (isChecked == true)
		{
			_timeScope = TimeScope.Today;
			_lastRange.from = 1;
			LoadScore(_timeScope, _userScope, _lastRange);
		}
	}

	public void OnWeekActivate(bool isChecked)
	{
		if (isChecked == true)
		{
			_timeScope = TimeScope.Week;
			_lastRange.from = 1;
			LoadScore(_timeScope, _userScope, _lastRange);
		}
	}

	public void OnAllTimeActivate(bool isChecked)
	{
		if (isChecked == true)
		{
			_timeScope = TimeScope.AllTime;
			_lastRange.from = 1;
			LoadScore(_timeScope, _userScope, _lastRange);
		}
	}

	private void Init()
	{
		// Imposta il pulsante corretto attivo
		switch (_userScope)
		{
			case UserScope.Global:
				onlyFriendButton.isEnabled = true;
				globalButton.isEnabled = false;
				break;
			case UserScope.FriendsOnly:
				onlyFriendButton.isEnabled = false;
				globalButton.isEnabled = true;
				break;
			default:
				break;
		}

		GameData gameData = GameData.instance;
		// N0 adds thousands separators for the current language, e.g. 12345 shows as 12,345 in an
		// English culture.
		this.previousScoreValue.text = gameData.points.ToString("N0", Localization.instance.cultureInfo);
		this.highestScoreValue.text = gameData.bestPoints.ToString("N0", Localization.instance.cultureInfo);

		// Cancella i figli della griglia
		for (int i = leaderBoardGrid.transform.GetChildCount() - 1; i >= 0; --i)
		{
			Destroy(leaderBoardGrid.transform.GetChild(i).gameObject);
		}

		LoadScore(_timeScope, _userScope, _lastRange);

	}

	/// <summary>
	/// The parameters shadow the fields of the same names, and every caller passes those fields.
	/// </summary>
	private void LoadScore(TimeScope _timeScope, UserScope _userScope, Range _lastRange)
	{
		ShowLoadingIcon();
		SocialManager.instance.LoadScoreWithMy(_timeScope, _userScope, _lastRange, OnScoreLoaded);
	}

	private void OnScoreLoaded(IScore[] scores, IScore myscore)
	{
		// Scaricati gli score 
		_scores = scores;
		_myScore = myscore;

		// Chiede al social manager gli utenti che hanno score
		string[] uids = new string[_scores.Length];
		for (int i = 0; i < _scores.Length; ++i)
		{
			uids[i] = _scores[i].userID;
		}

		SocialManager.instance.GetUsersDescription(uids, OnUsersLoaded);
	}

	private void OnUsersLoaded(IUserProfile[] users)
	{
		// A null users array makes RefreshScore fall back to showing raw user IDs.
		_users = users;
		RefreshScore();
	}

	private void RefreshScore()
	{
		RemoveLoadingIcon();

		if (_scores != null)
		{
			// Cancella i figli della griglia
			for (int i = leaderBoardGrid.transform.GetChildCount() - 1; i >= 0; --i)
			{
				Destroy(leaderBoardGrid.transform.GetChild(i).gameObject);
			}

			for (int i = 0, length = _scores.Length; i < length; ++i)
			{
				ZalvavelUILeaderboardElement instance;
				// Even rows use the dark prefab and odd rows the light one, which gives
				// alternating stripes.
				if (i % 2 == 0)
				{
					instance = ((GameObject)GameObject.Instantiate(darkElementPrefab.gameObject)).GetComponent<ZalvavelUILeaderboardElement>();
				}
				else
				{
					instance = ((GameObject)GameObject.Instantiate(lightElementPrefab.gameObject)).GetComponent<ZalvavelUILeaderboardElement>();
				}

				// The name is zero-padded to five digits so that name order matches row order,
				// e.g. 00009 sorts before 00010.
				instance.name = i.ToString("D5");

				if (_users == null)
				{
					instance.userName.text = _scores[i].userID;
				}
				else
				{
					// Assumes the users arrived in the same order and count as the requested IDs.
					instance.userName.text = _users[i].userName;
				}

				instance.rank.text = _scores[i].rank.ToString();
				instance.score.text = _scores[i].value.ToString("N0", Localization.instance.cultureInfo);

				// Inserisci la label
				instance.transform.parent = leaderBoardGrid.transform;
				instance.transform.localScale = darkElementPrefab.transform.localScale;
				instance.transform.localPosition = darkElementPrefab.transform.localPosition;

				// Rows are matched by rank, so every row sharing the player's rank is highlighted.
				if (_myScore.rank == _scores[i].rank)
				{
					Color highlightColor = new Color(1.0f, 0.91f, 0.0f);

					instance.userName.color = highlightColor;
					instance.rank.color = highlightColor;
					instance.score.color = highlightColor;
				}
			}

			if (_scores.Length > 0)
			{
				UIButtonMessage buttonMessage;
				// A first rank above 1 means earlier entries exist, e.g. a page that starts at
				// rank 26.
				if (_scores[0].rank > 1)
				{
					GameObject button = GameObject.Instantiate(leaderboardNextButton) as GameObject;
					button.name = "_prevButton";
					button.transform.parent = leaderBoardGrid.transform;
					button.transform.localScale = leaderboardNextButton.transform.localScale;
					button.transform.localPosition = leaderboardNextButton.transform.localPosition;
					buttonMessage = button.GetComponent<UIButtonMessage>();
					buttonMessage.target = this.gameObject;
					// UIButtonMessage calls the method of this name on this object when the button
					// is clicked.
					buttonMessage.functionName = "LoadPrevLeaderboard";
					buttonMessage.trigger = UIButtonMessage.Trigger.OnClick;
					button.transform.GetComponentInChildren<UILabel>().text = Localization.instance.Get("LeaderboardLoadPrev");
				}

				// The next button appears only when a full page of the count asked for comes
				// back.
				if (_scores.Length >= _lastRange.count)
				{
					GameObject button = GameObject.Instantiate(leaderboardNextButton) as GameObject;
					button.name = "Z_nextButton";
					button.transform.parent = leaderBoardGrid.transform;
					button.transform.localScale = leaderboardNextButton.transform.localScale;
					button.transform.localPosition = leaderboardNextButton.transform.localPosition;
					buttonMessage = button.GetComponent<UIButtonMessage>();
					buttonMessage.target = this.gameObject;
					buttonMessage.functionName = "LoadNextLeaderboard";
					buttonMessage.trigger = UIButtonMessage.Trigger.OnClick;
					button.transform.GetComponentInChildren<UILabel>().text = Localization.instance.Get("LeaderboardLoadNext");
				}
			}
		}

		// Set even when no scores arrived, so the panel still resets its scroll.
		_repaintGrid = true;
	}

	public void LoadPrevLeaderboard(GameObject sender)
	{
		// Moves the window one page back. The step of 25 matches the count set in Start.
		_lastRange.from -= 25;
		LoadScore(_timeScope, _userScope, _lastRange);
	}

	public void LoadNextLeaderboard(GameObject sender)
	{
		_lastRange.from += 25;
		LoadScore(_timeScope, _userScope, _lastRange);
	}

	private void ShowLoadingIcon()
	{
		// When offline, the not-reachable label is shown instead of the spinner. The name lookup
		// keeps it from being added twice.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			if (leaderboardPanel.transform.FindChild("InternetNotReachableLeaderboard") != null) return;
			GameObject interentNotReachableLabel = GameObject.Instantiate(interentNotReachableLabelPrefab) as GameObject;
			interentNotReachableLabel.name = "InternetNotReachableLeaderboard";
			interentNotReachableLabel.transform.parent = leaderboardPanel.transform;
			interentNotReachableLabel.transform.localPosition = new Vector3(0f, 0f, -10f);
			interentNotReachableLabel.transform.localScale = new Vector3(interentNotReachableLabelPrefab.transform.localScale.x, interentNotReachableLabelPrefab.transform.localScale.y, interentNotReachableLabelPrefab.transform.localScale.z);
		}
		else
		{
			Transform __loadingIcon = this.leaderboardPanel.transform.FindChild("LoadingIcon");
			// The name lookup keeps repeated loads from stacking spinners.
			if (__loadingIcon == null)
			{
				GameObject loadingIcon = GameObject.Instantiate(loadingIconPrefab) as GameObject;
				loadingIcon.name = "LoadingIcon";
				loadingIcon.transform.parent = leaderboardPanel.transform;
				loadingIcon.transform.localPosition = new Vector3(0f, 0f, -10f);
				loadingIcon.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}

	private void RemoveLoadingIcon()
	{
		// Both indicators are cleared, since ShowLoadingIcon may have added either one.
		Transform loadingIcon = this.leaderboardPanel.transform.FindChild("LoadingIcon");
		if (loadingIcon != null)
		{
			Destroy(loadingIcon.gameObject);
		}
		Transform interentNotReachableLabel = this.leaderboardPanel.transform.FindChild("InternetNotReachableLeaderboard");
		if (interentNotReachableLabel != null)
		{
			Destroy(interentNotReachableLabel.gameObject);
		}
	}
}
