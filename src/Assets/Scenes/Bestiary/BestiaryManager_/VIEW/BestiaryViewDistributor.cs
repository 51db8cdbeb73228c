/*
 * Builds the bestiary list and info views from the two groups CardListRender and CardInfoRender of
 * a two-level dictionary.
 */
using Assets.Scenes.Bestiary.BestiaryManager_.VIEW.childs;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.Bestiary.BestiaryManager_.VIEW
{
    class BestiaryViewDistributor
    {
        public CardListRender cardListRender;
        public CardInfoRender cardInfoRender;

        public BestiaryViewDistributor(Dictionary<string, Dictionary<string, GameObject>> components)
        {
            // A missing group becomes an empty dictionary, so the view is still built and its
            // lookups fall back to null fields instead of throwing here.
            Dictionary<string, GameObject> cardListRenderComponents = components.ContainsKey("CardListRender") ? components["CardListRender"] : new Dictionary<string, GameObject>();
            this.cardListRender = new CardListRender(cardListRenderComponents);

            Dictionary<string, GameObject> cardInfoRenderComponents = components.ContainsKey("CardInfoRender") ? components["CardInfoRender"] : new Dictionary<string, GameObject>();
            this.cardInfoRender = new CardInfoRender(cardInfoRenderComponents);
        }
    }
}
