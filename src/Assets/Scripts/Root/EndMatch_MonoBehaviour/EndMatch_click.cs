/*
 * Any click on this object loads the main menu scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class EndMatch_click : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData e)
    {
        SceneManager.LoadScene("Scenes/MainMenu/MainMenu");
    }
}
