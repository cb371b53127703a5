/*
 * Swaps NGUI reference atlases and fonts to SD or HD assets loaded from Resources, and keeps one
 * manager alive across scene loads. A manager placed in a scene registers itself in Awake and,
 * when its menu reference atlas is set, calls LoadAtlases at once; otherwise the instance getter
 * finds or creates one. LoadAtlases loads each asset into the private fields, points each
 * reference's replacement at the loaded component, then frees assets nothing uses any more.
 */
using UnityEngine;

public class GUIAtlasManager : MonoBehaviour
{
    public enum AtlasQuality
    {
        SD,
        HD
    }

    public AtlasQuality atlasQuality;

    public UIAtlas referenceMenuAtlas2;
    public UIAtlas referenceInGameAtlas;

    public string[] menuAtlases2;
    public string[] inGameAtlases;

    public UIFont[] referenceFonts;
    public string[] hdFonts;
    public string[] sdFonts;

    public UIFont menuReferenceFont;
    public string hdMenuFont;
    public string sdMenuFont;

    /// <summary>
    /// Cached loads kept between calls; LoadAtlases loads a slot only while it is null, and
    /// UnloadAtlases nulls only the menu atlas and menu font.
    /// </summary>
    private UnityEngine.Object _menuAtlas2;
    private UnityEngine.Object _inGameAtlas1;
    private UnityEngine.Object[] _fonts;
    private UnityEngine.Object _menuFont;

    private static GUIAtlasManager _inst;

    public static GUIAtlasManager instance
    {
        get
        {
            if (_inst == null)
            {
                _inst = FindObjectOfType(typeof(GUIAtlasManager)) as GUIAtlasManager;
                if (_inst == null)
                {
                    GameObject go = new GameObject("_GUIAtlasManager");
                    DontDestroyOnLoad(go);
                    // AddComponent runs Awake before this assignment returns, and since _inst is
                    // still null there, Awake already stores the new component.
                    _inst = go.AddComponent<GUIAtlasManager>();
                }
            }

            return _inst;
        }
    }

    void Awake()
    {
        // A duplicate found on Awake destroys its own object, yet still runs LoadAtlases on that
        // object's references in this frame; a manager created by code has none to swap.
        if (_inst == null)
        {
            _inst = this;

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        if (referenceMenuAtlas2 != null)
            LoadAtlases();
    }

    void OnDisable()
    {
    }

    public void LoadAtlases()
    {
        // _fonts is a fresh array on every call, so the null checks in the loops always pass and
        // every font is loaded again, unlike the atlases and the menu font.
        _fonts = new UnityEngine.Object[referenceFonts.Length];

        switch (atlasQuality)
        {
            case AtlasQuality.SD:
                {
                    // Index 1 of each atlas path array is the SD asset and index 0 the HD one;
                    // sdFonts and hdFonts are read by position and need at least as many entries
                    // as referenceFonts.
                    if (_menuAtlas2 == null)
                        _menuAtlas2 = Resources.Load(menuAtlases2[1]);

                    if (_inGameAtlas1 == null)
                        _inGameAtlas1 = Resources.Load(inGameAtlases[1]);

                    int i;
                    for (i = 0; i < _fonts.Length; ++i)
                    {
                        if (_fonts[i] == null)
                            _fonts[i] = Resources.Load(sdFonts[i]);
                    }

                    if (_menuFont == null)
                        _menuFont = Resources.Load(sdMenuFont);
                }
                break;
            case AtlasQuality.HD:
                {
                    if (_menuAtlas2 == null)
                        _menuAtlas2 = Resources.Load(menuAtlases2[0]);

                    if (_inGameAtlas1 == null)
                        _inGameAtlas1 = Resources.Load(inGameAtlases[0]);

                    int i;
                    for (i = 0; i < _fonts.Length; ++i)
                    {
                        if (_fonts[i] == null)
                            _fonts[i] = Resources.Load(hdFonts[i]);
                    }

                    if (_menuFont == null)
                        _menuFont = Resources.Load(hdMenuFont);
                }
                break;
        }

        // Each loaded asset must be a GameObject carrying the component, or the cast gives null
        // and GetComponent throws.
        referenceMenuAtlas2.replacement = (_menuAtlas2 as GameObject).GetComponent<UIAtlas>();
        referenceInGameAtlas.replacement = (_inGameAtlas1 as GameObject).GetComponent<UIAtlas>();

        int j;
        for (j = 0; j < referenceFonts.Length; ++j)
        {
            referenceFonts[j].replacement = (_fonts[j] as GameObject).GetComponent<UIFont>();
        }

        menuReferenceFont.replacement = (_menuFont as GameObject).GetComponent<UIFont>();

        // Runs after the replacements so the assets they pointed to before, now unreferenced, can
        // be freed.
        Resources.UnloadUnusedAssets();
    }

    public void UnloadAtlases()
    {
        // Only the menu atlas and menu font are released; the in-game atlas and the other fonts
        // stay loaded and assigned.
        referenceMenuAtlas2.spriteMaterial = null;
        referenceMenuAtlas2.replacement = null;
        _menuFont = null;
        menuReferenceFont.replacement = null;
        _menuAtlas2 = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
