/*
 * Builds a centred row of page markers from two template sprites and highlights the current page.
 * Create clones one background and one highlight per page, places them markerDistance apart, then
 * shifts the whole row so it centres on this object. SetPage shows only the chosen page's
 * highlight and can play a sound, and SetLabel writes localized text to a child label. Create must
 * run before SetPage or SetLabel.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Norreno/Interaction/Page Marker")]
public class ZalvavelUIPageMarker : MonoBehaviour
{
    public UISprite backgroundMarker;
    public UISprite highlightMarker;
    public AudioClip changePageAudio;
   
    public float markerDistance = 20f;

    private GameObject[] mBackgroundArray;
    private GameObject[] mHighlightArray;

    UILabel _label;
   
    public void Create(uint pageNumbers)
    {
        mBackgroundArray = new GameObject[pageNumbers];
        mHighlightArray = new GameObject[pageNumbers];
        UIWidget tempWidget;
        float offsetPosition = 0.0f;
        Vector3 tempScale;

        for (uint i = 0; i < pageNumbers; i++)
        {
            tempScale = backgroundMarker.transform.localScale;
            // Background clones are enabled at depth 0 and highlight clones disabled at depth 1,
            // so a shown highlight draws over its background; the template's local scale is
            // reapplied after parenting, because changing parent keeps world scale.
            tempWidget = (Instantiate(backgroundMarker.gameObject) as GameObject).GetComponent<UISprite>();
            tempWidget.transform.parent = this.transform;
            tempWidget.transform.localPosition = new Vector3(i * markerDistance, 0f, 0f);
            tempWidget.transform.localScale = tempScale;
            tempWidget.enabled = true;
            tempWidget.depth = 0;
            mBackgroundArray[i] = tempWidget.gameObject;

            tempScale = highlightMarker.transform.localScale;
            tempWidget = (Instantiate(highlightMarker.gameObject) as GameObject).GetComponent<UISprite>();
            tempWidget.transform.parent = this.transform;
            tempWidget.transform.localPosition = new Vector3(i * markerDistance, 0f, 0f);
            tempWidget.transform.localScale = tempScale;
            tempWidget.enabled = false;
            tempWidget.depth = 1;
            mHighlightArray[i] = tempWidget.gameObject;

            offsetPosition += markerDistance;
        }

        // Shifting each marker by half the total width minus half a gap centres the row. Example:
        // 3 pages 20 apart sit at 0, 20 and 40; offsetPosition is 60, so each moves by -20, giving
        // -20, 0 and 20.
        for (uint i = 0; i < pageNumbers; i++)
        {
            mBackgroundArray[i].transform.localPosition = new Vector3(mBackgroundArray[i].transform.localPosition.x - offsetPosition / 2f + markerDistance / 2f,
                                                                      mBackgroundArray[i].transform.localPosition.y,
                                                                      mBackgroundArray[i].transform.localPosition.z);
            mHighlightArray[i].transform.localPosition = new Vector3(mHighlightArray[i].transform.localPosition.x - offsetPosition / 2f + markerDistance / 2f,
                                                                      mHighlightArray[i].transform.localPosition.y,
                                                                      mHighlightArray[i].transform.localPosition.z);
        }

        // The label is looked up only here, so SetLabel does nothing until Create has run.
        _label = GetComponentInChildren<UILabel>();
    }

    public void SetPage(uint page, bool noSound = false)
    {
        if (!noSound) NGUITools.PlaySound(changePageAudio, GameData.instance.soundVolume);
        // A page outside 0 to count minus 1 leaves every highlight hidden.
        for (uint i = 0; i < mBackgroundArray.Length; i++)
        { 
            if (i == page) mHighlightArray[i].GetComponent<UISprite>().enabled = true; 
            else mHighlightArray[i].GetComponent<UISprite>().enabled = false;
        }
    }

    public void SetLabel(string text)
    {
        if (_label != null)
        {
            _label.text = Localization.instance.Get(text);
        }
    }
 }
