/*
 * Shows and removes a face-up large preview of a card inside the deck choice panel. The
 * constructor takes the panel from a prefab dictionary by key. createMoreInfoCard builds the card
 * through CardFactory, parents it under that panel and moves it left. destroyMoreInfoCard removes
 * it.
 */
using Assets.Scenes.Game.GameManager_;
using Kernel;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class BeforeGame_MoreInfoCard : MonoBehaviour
{
    private GameObject largeCard;
    private GameObject panelChoiceDeck;
    private CardFactory cardFactory;

    public BeforeGame_MoreInfoCard(Dictionary<string, GameObject> prefabs)
    {
        largeCard = prefabs.ContainsKey("largeCard") ? prefabs["largeCard"] : null;
        panelChoiceDeck = prefabs.ContainsKey("panelChoiceDeck") ? prefabs["panelChoiceDeck"] : null;
        cardFactory = new CardFactory(CardSide.face);
    }

    public void createMoreInfoCard(Guid deckId, Guid cardId)
    {
        // The card object is named after the card id, and no extra info data is passed.
        largeCard = cardFactory.getCardByCardInfo(deckId, cardId, cardId.ToString(), null);
        largeCard.transform.parent = panelChoiceDeck.transform;
        reviewPositionLargeCard();
    }

    public void destroyMoreInfoCard()
    {
        if (largeCard == null)
            return;
        Destroy(largeCard);
        largeCard = null;
    }

    private void reviewPositionLargeCard()
    {
        largeCard.transform.localPosition = new Vector3(-100, 0, 0);
    }



}
