/*
 * Scene entry point for the bestiary. On Awake it groups the inspector-assigned objects under the
 * keys BestiaryViewDistributor expects, starts BestiaryManager and hooks the filter field to the
 * list filter. The button handlers switch decks, move the highlight colour and reset the filter,
 * and the back handler returns to the main menu.
 */
using Assets.Scenes.Bestiary.BestiaryManager_;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scenes.Bestiary
{
    public class BestiaryRoot : MonoBehaviour
    {
        [SerializeField] public GameObject cardListContent;
        [SerializeField] public GameObject cardPreview;
        [SerializeField] public GameObject cardDescription;
        [SerializeField] public GameObject plantButton;
        [SerializeField] public GameObject undeadButton;
        [SerializeField] public GameObject filterInputField;

        void Awake()
        {
            Dictionary<string, Dictionary<string, GameObject>> prefabRepository = new Dictionary<string, Dictionary<string, GameObject>>();
            prefabRepository.Add("CardListRender",
                new Dictionary<string, GameObject>() { 
                    { "cardListContent", cardListContent }
                });
            prefabRepository.Add("CardInfoRender",
                new Dictionary<string, GameObject>()
                {
                    { "cardPreview", cardPreview },
                    { "cardDescription", cardDescription }
                });

            BestiaryManager.createObj(prefabRepository);

            // The listener ignores the passed value and rereads the field's text, so each edit
            // refilters the list.
            filterInputField.GetComponent<InputField>().onValueChanged.AddListener(delegate {
                onFilterCards();
            });
        }
        private void onFilterCards()
        {
            BestiaryManager.filterCardList(filterInputField.GetComponent<InputField>().text);
        }
        public void onClickPlantButton()
        {
            // The button's GameObject name serves as the deck key, so it must be exactly plants
            // for changeDeckToList to switch decks.
            BestiaryManager.changeDeckToList(plantButton.name);

            // Both buttons are reset to white before the chosen one gets the highlight, so only
            // one stays highlighted.
            plantButton.GetComponent<Image>().color = Color.white;
            undeadButton.GetComponent<Image>().color = Color.white;

            plantButton.GetComponent<Image>().color = new Color32(240, 185, 55, 255);

            // Emptying the filter fires onValueChanged when the text was not already empty, and
            // the empty filter then shows every card.
            filterInputField.GetComponent<InputField>().text = "";
        }

        public void onClickUndeadButton()
        {
            BestiaryManager.changeDeckToList(undeadButton.name);

            plantButton.GetComponent<Image>().color = Color.white;
            undeadButton.GetComponent<Image>().color = Color.white;

            undeadButton.GetComponent<Image>().color = new Color32(240, 185, 55, 255);

            filterInputField.GetComponent<InputField>().text = "";
        }
        public void onClickBackButton()
        {
            SceneManager.LoadScene("Scenes/MainMenu/MainMenu");
        }
    }
}
