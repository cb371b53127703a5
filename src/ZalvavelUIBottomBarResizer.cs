/*
 * Each frame stretches both bar sprites to the resizer's reference width plus 100, keeping their
 * heights.
 */
using UnityEngine;

public class ZalvavelUIBottomBarResizer : MonoBehaviour
{
	public ZalvavelUIRootRatioResizer resizer;

	public UITiledSprite barBackground;
	public UITiledSprite barForeground;

	void Update()
	{
		barBackground.transform.localScale = new Vector3(resizer.refWidth + 100f,barBackground.transform.localScale.y,1f);
		barForeground.transform.localScale = new Vector3(resizer.refWidth + 100f,barForeground.transform.localScale.y,1f);
	}
}
