/*
 * Keeps the deck under construction as a static map from card id to copy count. start must be
 * called before addOne or removeOne, which raise or lower one count and drop a card once its count
 * reaches zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.DeckEditor.DeckEditor_Manager_
{
    class DeckEditor_Manager_DeckConfigurator
    { 
        public static Dictionary<Guid, int> newDeck;

        public void start()
        {
            newDeck = new Dictionary<Guid, int>();            
        }
        public void addOne(Guid cardId)
        {
            if (!newDeck.ContainsKey(cardId))
            {
                newDeck.Add(cardId, 0);
            }

            newDeck[cardId] += 1;
        }
        public void removeOne(Guid cardId)
        {
            if (newDeck.ContainsKey(cardId))
            {
                newDeck[cardId] -= 1;
                if (newDeck[cardId] == 0) { newDeck.Remove(cardId); };
            }
        }
    }
}
