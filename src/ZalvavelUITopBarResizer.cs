/*
 * Stretches a tiled top-bar sprite every frame to the ratio resizer's reference width, minus the
 * left corner's x scale, plus 100, keeping its height. For example, 960 - 64 + 100 gives 996.
 */
using UnityEngine;





public class ZalvavelUITopBarResizer : MonoBehaviour
{
    public ZalvavelUIRootRatioResizer resizer;
    public UISprite leftCornerSprite;
    public UITiledSprite tiledSprite;

    void Update()
    {
        tiledSprite.transform.localScale = new Vector3(resizer.refWidth - leftCornerSprite.transform.localScale.x + 100f, tiledSprite.transform.localScale.y, 1f);
    }
}
