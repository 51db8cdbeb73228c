/*
 * Drives the in-game HUD: health and mithril numbers for both players, hero avatars and a modal
 * window. UI objects come from a prefab dictionary by key. The modal is built by
 * ModalWindowFactory and mounted on the canvas. Only one modal reference is kept, in
 * modalWindowObject, and closing clears it.
 */
using Assets.Scenes.Game.GameManager_;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


class CanvasElements
{
    private GameObject myHealth;
    private GameObject myMithril;
    private GameObject myHeroAvatar;
    private GameObject enemyHealth;
    private GameObject enemyMithril;
    private GameObject enemyHeroAvatar;

    private GameObject canvas;

    private ModalWindowFactory modalWindow;
    private GameObject modalWindowObject;


    public CanvasElements(Dictionary<string, GameObject> prefabs)
    {
        myHealth = prefabs.ContainsKey("myHealth") ? prefabs["myHealth"] : null;
        myMithril = prefabs.ContainsKey("myMithril") ? prefabs["myMithril"] : null;
        myHeroAvatar = prefabs.ContainsKey("myHeroAvatar") ? prefabs["myHeroAvatar"] : null;
        enemyHealth = prefabs.ContainsKey("enemyHealth") ? prefabs["enemyHealth"] : null;
        enemyMithril = prefabs.ContainsKey("enemyMithril") ? prefabs["enemyMithril"] : null;
        enemyHeroAvatar = prefabs.ContainsKey("enemyHeroAvatar") ? prefabs["enemyHeroAvatar"] : null;
        canvas = prefabs.ContainsKey("canvas") ? prefabs["canvas"] : null;
        modalWindow = new ModalWindowFactory();
    }

    /// <summary>
    /// Each target object needs a Text component. The values are shown as plain integer strings.
    /// </summary>
    public void changeAllNumbers(int myHealth, int myMithril, int enemyHealth, int enemyMithril)
    {
        this.myHealth.GetComponent<Text>().text = Convert.ToString(myHealth);
        this.myMithril.GetComponent<Text>().text = Convert.ToString(myMithril);
        this.enemyHealth.GetComponent<Text>().text = Convert.ToString(enemyHealth);
        this.enemyMithril.GetComponent<Text>().text = Convert.ToString(enemyMithril);
    }

    public void renderHeroes(Guid myDeckId, Guid enemyDeckId)
    {
        string avatarPath = ClientMetadata.getHeroByDeckId(myDeckId).getAvatar();
        // An empty or null avatar name gives a null path instead of a path under
        // Images/CardAvatars. Otherwise the path is the Resources-relative folder plus the avatar
        // name.
        string imageRelativePathMine = string.IsNullOrEmpty(avatarPath) ? null : String.Format("Images/CardAvatars/{0}", avatarPath);
        myHeroAvatar.GetComponent<Image>().sprite = Resources.Load<Sprite>(imageRelativePathMine);
        
        string avatarPathEnemy = ClientMetadata.getHeroByDeckId(enemyDeckId).getAvatar();
        string imageRelativePathEnemy = string.IsNullOrEmpty(avatarPathEnemy) ? null : String.Format("Images/CardAvatars/{0}", avatarPathEnemy);
        enemyHeroAvatar.GetComponent<Image>().sprite = Resources.Load<Sprite>(imageRelativePathEnemy);

    }

    public void renderModalWindow(ModalFactory_Data modalFactory_Data)
    {
        // Both secondary and close actions are overwritten with closeModalWindow, so any handlers
        // the caller set for them are replaced.
        modalFactory_Data.secondAction = closeModalWindow;
        modalFactory_Data.closeAction = closeModalWindow;
        modalWindowObject = modalWindow.getModalWindowData(modalFactory_Data);
        // Passing false keeps the prefab's local layout instead of its world position when it is
        // placed on the canvas.
        modalWindowObject.transform.SetParent(canvas.transform, false);
        // Stretches the child named "Background" to the current screen size so it covers the whole
        // screen behind the window.
        modalWindowObject.transform.Find("Background").gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
    }

    private void closeModalWindow()
    {
        // Guards against double close, and clearing the field lets a later render store a new
        // window.
        if (modalWindowObject == null)
            return;
        GameObject.Destroy(modalWindowObject);
        modalWindowObject = null;
    }



}
