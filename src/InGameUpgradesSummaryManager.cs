/*
 * Shows the icons of the equipped upgrades in rows of up to four under a background, holds them
 * for time seconds, then fades everything out and destroys its own object. StartEx builds the
 * icons on each enable, and OnDisable removes them and undoes the background growth. With nothing
 * equipped the object destroys itself at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGameUpgradesSummaryManager : MonoBehaviour
{
    public UIPanel panel;
    public UIAtlas iconAtlas;
    public int gridWidth = 256;
    public int gridHeight = 210;
    public UISlicedSprite bkg;
    public float time = 2.0f;

    float _timer;

    bool _started = false;

    List<UISprite> _spriteList;

    void Start()
    {
        _started = true;

        StartEx();
    }

    void OnEnable()
    {
        if (_started)
            StartEx();
    }

    /// <summary>
    /// The icons go and the background shrinks back because StartEx builds them again on the
    /// next enable.
    /// </summary>
    void OnDisable()
    {
        foreach (UISprite sprite in _spriteList) Destroy(sprite.gameObject);
        // (count - 1) / 4 in integer division equals the rows StartEx added: 6 icons give 1, 4
        // give 0, 9 give 2.
        bkg.transform.localScale -= new Vector3(0, gridHeight * ((_spriteList.Count - 1) / 4), 0);
        _spriteList.Clear();
    }

    void Update()
    {
        _timer -= Time.deltaTime;

        if (_timer < 0)
        {
            // Alpha drops by 0.1 per frame, so the fade takes about ten frames whatever their
            // length.
            bkg.alpha -= 0.1f;

            int i;
            int count = _spriteList.Count;

            for (i = 0; i < count; ++i)
                _spriteList[i].alpha -= 0.1f;

            if (bkg.alpha <= 0)
                Destroy(gameObject);
        }
    }

    void StartEx()
    {
        bool[] equippedTypes = GameData.instance.equippedUpgradeTypes;

        _spriteList = new List<UISprite>();

        int i = 0, count = equippedTypes.Length;
        for (i = 0; i < count; ++i)
        {
            if (equippedTypes[i])
            {
                _spriteList.Add(NGUITools.AddWidget<UISprite>(panel.gameObject));
                _spriteList[_spriteList.Count - 1].atlas = iconAtlas;
                // Upgrade index i doubles as the shop item index; the item's icon path is used as
                // the sprite name in iconAtlas.
                _spriteList[_spriteList.Count - 1].spriteName = GameData.instance.GetShopItem(ShopItemDescriptor.ShopCategories.UPGRADES, i).iconPrefabPath;
            }
        }

        count = _spriteList.Count;

        if (count <= 0)
        {
            Destroy(gameObject);
        }
        else
        {
            int row = 0, col = 0, colCount = count < 4 ? count : 4;
            for (i = 0; i < count; ++i)
            {
                // Each row is centred on its own width: with gridWidth 256 and four icons, x is
                // -384, -128, 128 and 384; a last row of two gets -128 and 128, placed gridHeight
                // lower.
                _spriteList[i].transform.localPosition = new Vector3(-(gridWidth * colCount / 2) + col * gridWidth + gridWidth / 2, -200 - row * gridHeight, 0);
                _spriteList[i].MakePixelPerfect();

                ++col;
                if ((i + 1) % 4 == 0 && i + 1 < count)
                {
                    ++row;
                    col = 0;
                    colCount = Mathf.Min(count - row * 4, 4);
                    // The background grows by one row height each time a row of four is followed
                    // by another.
                    bkg.transform.localScale = new Vector3(bkg.transform.localScale.x, bkg.transform.localScale.y + gridHeight, bkg.transform.localScale.z);
                }
            }
        }

        _timer = time;
    }
}
