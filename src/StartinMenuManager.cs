/*
 * Picks which start-screen menu appears when the scene starts, based on
 * GameData.instance.initialMenu. For MAIN, the main menu is activated and its clip played in
 * reverse while the pre-game menu is hidden. For PREGAME, the main menu is hidden and the pre-game
 * menu plus the top-left, top-right and bottom panels play their clips forward. Any other value
 * changes nothing. Each clip name comes from the matching public string field.
 */
using System;
using UnityEngine;

public class StartinMenuManager : MonoBehaviour
{
    public GameObject mainMenu;
    public string mainMenuAnimationName;
    
    public GameObject preGameMenu;
    public string preGameAnimationName;
    
    public GameObject topLeftMenu;
    public string topLeftPanelAnimationName;
    public GameObject topRightMenu;
    public string topRightPanelAnimationName;
    
    public GameObject bottomMenu;
    public string bottomPanelAnimationName;
    
    void Start()
    {
        switch(GameData.instance.initialMenu) {
        case GameData.InitialMenu.MAIN:
            mainMenu.SetActiveRecursively(true);
            // EnableThenPlay enables the object before playing, and DoNotDisable leaves it active
            // when the clip ends.
            ActiveAnimation.Play(mainMenu.animation, mainMenuAnimationName,
                                 AnimationOrTween.Direction.Reverse,
                                 AnimationOrTween.EnableCondition.EnableThenPlay,
                                 AnimationOrTween.DisableCondition.DoNotDisable);
            
            preGameMenu.SetActiveRecursively(false);
            break;
        case GameData.InitialMenu.PREGAME:
            mainMenu.SetActiveRecursively(false);
            preGameMenu.SetActiveRecursively(true);
            ActiveAnimation.Play(preGameMenu.animation, preGameAnimationName,
                                 AnimationOrTween.Direction.Forward,
                                 AnimationOrTween.EnableCondition.EnableThenPlay,
                                 AnimationOrTween.DisableCondition.DoNotDisable);
            // The side and bottom panels are animated only in the PREGAME case; MAIN leaves them
            // as they are.
            ActiveAnimation.Play(topLeftMenu.animation, topLeftPanelAnimationName,
                                 AnimationOrTween.Direction.Forward,
                                 AnimationOrTween.EnableCondition.EnableThenPlay,
                                 AnimationOrTween.DisableCondition.DoNotDisable);
            ActiveAnimation.Play(topRightMenu.animation, topRightPanelAnimationName,
                                 AnimationOrTween.Direction.Forward,
                                 AnimationOrTween.EnableCondition.EnableThenPlay,
                                 AnimationOrTween.DisableCondition.DoNotDisable);
            ActiveAnimation.Play(bottomMenu.animation, bottomPanelAnimationName,
                                 AnimationOrTween.Direction.Forward,
                                 AnimationOrTween.EnableCondition.EnableThenPlay,
                                 AnimationOrTween.DisableCondition.DoNotDisable);
            break;
        }
    }
}
