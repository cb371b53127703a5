/*
 * Fills an achievements grid from the social service. Each time the object is enabled (after
 * Start), it shows a loading icon and requests achievement progress. The callback clears the old
 * rows, builds one row per achievement, then removes the icon and repositions the grid. Disabling
 * destroys all rows at once and removes the icon. The icon is found by its object name under the
 * panel, so showing and removing it both rely on that name.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class AchievementUIManager : MonoBehaviour
{
	
	public GameObject loadingIconPrefab;
	public GameObject interentNotReachableLabelPrefab;
	public GameObject redAchievementPrefab;
	public UIPanel panel;
	public UIGrid grid;
	
	/// <summary>
	/// On first activation OnEnable runs before Start, so this flag stops Fill from running twice.
	/// </summary>
	private bool _started = false;
	
	
	
	
	
	
	
	
	private void Start()
	{
		_started = true;
		Fill();
	}
	
	private void OnEnable()
	{
		if (_started == true)
		{
			Fill();
		}
	}
	
	private void OnDisable()
	{
		if (grid != null)
		{
			// The loop counts down but always destroys child 0. DestroyImmediate removes that
			// child at once, so the next one moves to index 0; with 3 children, three passes clear
			// them all.
			for (int i = grid.transform.GetChildCount(); i > 0; i--)
			{
				DestroyImmediate(grid.transform.GetChild(0).gameObject);
			}
		}
		RemoveLoadingIcon();
	}
	
	private void Fill()
	{
		ShowLoadingIcon();
		SocialManager.instance.GetAchievementProgress(OnAchievementLoaded);
	}
	
	private void OnAchievementLoaded(IAchievement[] achi)
	{	
		// get rid of previously created achievements
		if (grid != null)
		{
			// Destroy is deferred to the end of the frame, so the children keep their indices and
			// indexing by i reaches every one.
			for (int i = 0, l = grid.transform.GetChildCount(); i < l; i++)
			{
				GameObject.Destroy(grid.transform.GetChild(i).gameObject);
			}
		}
		
		Localization loca = Localization.instance;
		SocialManager sm = SocialManager.instance;
		AchievementsManager am = AchievementsManager.instance;
		
		// add them again
		ZalvavelUIAchievement zalvavelUIAchievement = null;
		for (int i = 0, l = achi.Length; i < l; i++)
		{
			zalvavelUIAchievement = (Instantiate(redAchievementPrefab) as GameObject).GetComponent<ZalvavelUIAchievement>();
			zalvavelUIAchievement.transform.parent = grid.transform;
			zalvavelUIAchievement.transform.localScale = redAchievementPrefab.transform.localScale;;
			// A zero-padded index keeps name order equal to the service's order: 2 becomes
			// "00002", which sorts before "00010".
			zalvavelUIAchievement.name = i.ToString("D5");
			// The service's achievement id is mapped to a string ID, then to a localization key,
			// then to display text.
			zalvavelUIAchievement.nameLabel.text = loca.Get(am.GetLocalizedString( sm.GetAchievementStringID(achi[i].id)));
			// The completed flag is passed to pick the description text, so finished and
			// unfinished achievements can read differently.
			zalvavelUIAchievement.descriptionLabel.text = loca.Get(am.GetLocalizedDescriptionString( sm.GetAchievementStringID(achi[i].id), achi[i].completed));
			if (achi[i].completed)
			{
				zalvavelUIAchievement.Normal();
			}
			else
			{
				zalvavelUIAchievement.Disabled();
			}
			zalvavelUIAchievement.transform.position = new Vector3(0f,0f,-1.0f);
		}
		RemoveLoadingIcon();
		grid.Reposition();
	}
	
	private void ShowLoadingIcon()
	{
		// Looking the icon up by name means a repeated Fill does not stack a second icon.
		Transform t = panel.transform.FindChild("LoadingIcon");
		
		if (t == null)
		{
			GameObject obj = Instantiate(loadingIconPrefab) as GameObject;
			obj.name = "LoadingIcon";
			obj.transform.parent = panel.transform;
			obj.transform.localPosition = new Vector3(0f,0f,-10f);
			obj.transform.localScale = new Vector3(1f,1f,1f);
		}
	}
	
	private void RemoveLoadingIcon()
	{
		Transform t = panel.transform.FindChild("LoadingIcon");
		if (t != null)
		{
			Destroy(t.gameObject);
		}
	}
}
