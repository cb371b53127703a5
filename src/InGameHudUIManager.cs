/*
 * Keeps the in-game heart row and gem counters in step with the shared GameData. Awake registers
 * the component on GameData; RefreshLives only marks the hearts dirty and LateUpdate rebuilds the
 * grid from the lives count, while RefreshGems arms a timer that Update uses to show or hide the
 * gain label.
 */
using UnityEngine;

public class InGameHudUIManager : MonoBehaviour
{
    public UIGrid heartGrid;
    public GameObject heartPtefab;
    public UILabel gemsLabel;
    public UILabel gemValueLabel;
    public float gemValueTime = 1.0f;

    [HideInInspector]
    public DinkHudEffects hudEffects;

    GameData _gd;
    bool _refreshLivesDirty = true;
    float _gemValueTimer = -1.0f;

    void Awake()
    {
        _gd = GameData.instance;
        _gd.hudManager = this;
    }

    void OnEnable()
    {
        RefreshLives();
        gemsLabel.text = "0";
    }

    void AddHeart(int index)
    {
        GameObject instance = Instantiate(heartPtefab) as GameObject;

        instance.name = "" + (index + 1);
        instance.transform.parent = heartGrid.transform;
        instance.GetComponent<UISprite>().depth = index;

        // Setting the parent keeps the world scale, so the local scale is reset to the prefab's.
        instance.transform.localScale = new Vector3(
            heartPtefab.transform.localScale.x,
            heartPtefab.transform.localScale.y,
            heartPtefab.transform.localScale.z
            );
        heartGrid.repositionNow = true;
    }

    void Update()
    {
        if (gemValueLabel != null)
        {
            _gemValueTimer -= Time.deltaTime;
            if (_gemValueTimer > 0.0f)
            {
                if (gemValueLabel.gameObject.active == false)
                    gemValueLabel.gameObject.active = true;
            }
            else
            {
                if (gemValueLabel.gameObject.active == true)
                    gemValueLabel.gameObject.active = false;
            }
        }
    }

    void LateUpdate()
    {
        // Rebuilding in LateUpdate turns several RefreshLives calls in one frame into a single
        // rebuild.
        if (_refreshLivesDirty)
        {
            // clear grid
            int i, count;
            // i stays 0 while count falls, so each pass destroys the current first child;
            // DestroyImmediate removes it at once, letting the next child move to index 0.
            for (i = 0, count = heartGrid.transform.GetChildCount(); i < count; --count)
                DestroyImmediate(heartGrid.transform.GetChild(i).gameObject);

            // recreate grid
            for (i = 0; i < _gd.lives; ++i)
                AddHeart(i);

            _refreshLivesDirty = false;
        }
    }

    public void RefreshGems(int value = -1)
    {
        // A negative value, the default, only hides the gain label; zero and above show the label,
        // e.g. 5 as +5, for gemValueTime seconds.
        if (value < 0)
        {
            _gemValueTimer = -1.0f;
            return;
        }

        if (gemValueLabel != null)
        {
            _gemValueTimer = gemValueTime;
            gemValueLabel.text = "+" + value.ToString();
        }

        gemsLabel.text = _gd.GetGemsInASingleRun().ToString("N0", Localization.instance.cultureInfo);

        // hudEffects is hidden from the inspector and read here without a check, so code must
        // assign it before this runs.
        hudEffects.CreateGemValueLabel(value);
    }

    public void RefreshLives()
    {
        _refreshLivesDirty = true;
    }
}
