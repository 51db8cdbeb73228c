/*
 * On Awake, hides both result forms and then shows the one that matches the match end type stored
 * in ClientMetadata. Any other value leaves both forms hidden.
 */
using UnityEngine;

public class EndMatch_root : MonoBehaviour
{
    public GameObject winForm;
    public GameObject loseForm;

    void Awake()
    {
        winForm.SetActive(false);
        loseForm.SetActive(false);
        MatchEndType type = ClientMetadata.matchEndWindow;
        if(type == MatchEndType.victory)
        {
            this.winForm.SetActive(true);
        }

        if (type == MatchEndType.defeat)
        {
            this.loseForm.SetActive(true);
        }
    }
}
