/*
 * On the first Start in the process, loads saved data, options and achievements, instantiates and
 * immediately destroys each listed prefab, and starts the menu music. A static flag skips this on
 * later loads. The outfit refresh and version label run every time, and then the object destroys
 * itself.
 */
using UnityEngine;

public class GameInitializer : MonoBehaviour
{
    public string versionNumber;
    public GameObject[] instantiateAndDestoryList;
    public AudioClip menuMusic;
    public AudioClip inGameMusic;
    public UILabel versionNumberLabel;

    /// <summary>
    /// Static, so it survives scene reloads for the life of the process.
    /// </summary>
    private static bool _INITIALIZED = false;

    void Start ()
    {
        if (_INITIALIZED == false)
        {
            GameData gd = GameData.instance;
            gd.Load();
            gd.LoadOptions();

            AchievementsManager am = AchievementsManager.instance;
            am.SetData(new AchievementData());
            am.Load();

            for (int i = 0; i < instantiateAndDestoryList.Length; i++)
            {
                GameObject go = Instantiate(instantiateAndDestoryList[i]) as GameObject;
                DestroyImmediate(go);
            }

            Jukebox.Init();
            Jukebox.AddClip("menu", menuMusic);
            Jukebox.AddClip("inGame", inGameMusic);

            Jukebox.SetVolume(GameData.instance.musicVolume);
            Jukebox.Play("menu");

            _INITIALIZED = true;
        }

        OutfitDresser od = FindObjectOfType(typeof(OutfitDresser)) as OutfitDresser;
        if (od != null) od.RefreshDress();

        versionNumberLabel.text = versionNumber;

        Destroy(gameObject);
	}
}
