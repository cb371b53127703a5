// The hero's body as the menu and the run share it: a skin renderer, the bones the outfit pieces
// hang on, and the outfit sets (hats, masks, props, boots) and skins that OutfitDresser wears.
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] OutfitStyles = { "cowboy", "pirate", "tourist", "wizard" };
    static readonly string[] SkinNames = { "default", "blue", "green", "yellow", "pink" };
    static OutfitSet[] outfitSets;

    static GameObject Piece(string name)
    {
        GameObject go = Make.Obj(name);
        go.With<MeshRenderer>();
        return go;
    }

    /// <summary>The outfit pieces as prefabs, one set a style.</summary>
    static OutfitSet[] OutfitSets()
    {
        if (outfitSets != null) return outfitSets;
        outfitSets = new OutfitSet[OutfitStyles.Length];
        Make.Prefab(() =>
        {
            for (int i = 0; i < OutfitStyles.Length; i++)
            {
                string s = OutfitStyles[i];
                outfitSets[i] = new OutfitSet
                {
                    hat = Piece(s + "_hat"), mask = Piece(s + "_mask"), right_hand = Piece(s + "_prop"),
                    boot_left_foot = Piece(s + "_boot_left_foot"), boot_left_leg = Piece(s + "_boot_left_leg"),
                    boot_left_tip = Piece(s + "_boot_left_tip"), boot_right_foot = Piece(s + "_boot_right_foot"),
                    boot_right_leg = Piece(s + "_boot_right_leg"), boot_right_tip = Piece(s + "_boot_right_tip")
                };
            }
            return null;
        });
        return outfitSets;
    }

    /// <summary>A dressed body under parent: its dresser wears what GameData has equipped.</summary>
    static OutfitDresser Body(GameObject parent, bool inGame)
    {
        MeshRenderer skin = Make.Obj("Body", parent).With<MeshRenderer>();
        GameObject bones = Make.Obj("Bones", parent);
        return parent.With<OutfitDresser>(d =>
        {
            d.inGameDresser = inGame;
            d.characterRenderer = skin;
            d.skins = System.Array.ConvertAll(SkinNames, n => new Material(n + " skin"));
            d.outfitSets = OutfitSets();
            d.bones = new OutfitSet
            {
                hat = Make.Obj("Head", bones), mask = Make.Obj("Face", bones), right_hand = Make.Obj("RightHand", bones),
                boot_left_foot = Make.Obj("LeftFoot", bones), boot_left_leg = Make.Obj("LeftLeg", bones),
                boot_left_tip = Make.Obj("LeftToe", bones), boot_right_foot = Make.Obj("RightFoot", bones),
                boot_right_leg = Make.Obj("RightLeg", bones), boot_right_tip = Make.Obj("RightToe", bones)
            };
        });
    }
}
