/*
 * Shows an enlarged card with a panel of the effects acting on it during a game.
 * createMoreInfoCard builds the card through CardFactory and attaches an effects window. The
 * effects window lists each effect id in moreCardInfo_Data. Each effect is resolved to its source
 * card through callbacks for either the player's or the enemy's deck. destroyMoreInfoCard removes
 * the card, and its effects window goes with it as a child.
 */
using Assets.Scenes.Game.GameManager_;
using Kernel;
using Kernel.Deck_.Card_;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Effects_;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class MoreInfoCard : MonoBehaviour
{
    private GameObject root;
    private GameObject largeCard;
    private GameObject effectsCreatureTemplate;
    private CardFactory cardFactory;


    public MoreInfoCard(Dictionary<string ,GameObject> prefabs)
    {
        root = prefabs.ContainsKey("root") ? prefabs["root"] : null;
        effectsCreatureTemplate = prefabs.ContainsKey("effectsCreatureTemplate") ? prefabs["effectsCreatureTemplate"] : null;
        largeCard = null;
        cardFactory = new CardFactory(CardSide.face);
    }

    public void createMoreInfoCard(Guid deckId, Guid cardId,
        Dictionary<Guid, IGameToClient_Effect> effects,
        GameManager_MoreCardInfo_Data moreCardInfo_Data,
        FUNC_GENERIC_VOID<Guid> getSelectedMyDeckId,
        FUNC_GENERIC_VOID<Guid> getSelectedEnemyDeckId,
        FUNC__GENERIC1___GENERIC2<Guid, Guid> getMyCardIdByEntityId,
        FUNC__GENERIC1___GENERIC2<Guid, Guid> getEnemyCardIdByEntityId)
    {
        // Only one preview can exist at a time. A call made while one is shown is ignored until
        // destroyMoreInfoCard clears it.
        if (largeCard != null)
            return;
        largeCard = cardFactory.getCardByCardInfo(deckId, cardId, "moreInfoCard", moreCardInfo_Data);
        largeCard.transform.parent = root.transform;
        var effectsGameObject = createWindowShowingEffectsCreature(
            effects,
            moreCardInfo_Data,
            getSelectedMyDeckId, 
            getSelectedEnemyDeckId, 
            getMyCardIdByEntityId, 
            getEnemyCardIdByEntityId);
        // The effects window is parented to the card and offset to its upper right, so it moves
        // and is destroyed with the card.
        effectsGameObject.transform.parent = largeCard.transform;
        effectsGameObject.transform.localPosition = new Vector3(260, 170, 0);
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
        largeCard.transform.localPosition = new Vector3(-250, 0, 0);
    }
    /// <summary>
    /// Builds the effects text: one entry per effect id, with entries separated by a dashed line.
    /// If there are no ids, the panel is hidden.
    /// </summary>
    private GameObject createWindowShowingEffectsCreature(
        Dictionary<Guid, IGameToClient_Effect> effects,
        GameManager_MoreCardInfo_Data moreCardInfo_Data,
        FUNC_GENERIC_VOID<Guid> getSelectedIDeckId,
        FUNC_GENERIC_VOID<Guid> getSelectedEnemyDeckId,
        FUNC__GENERIC1___GENERIC2<Guid, Guid> getMyCardIdByEntityId,
        FUNC__GENERIC1___GENERIC2<Guid, Guid> getEnemyCardIdByEntityId)
    {
        GameObject effectsCreature = Instantiate(effectsCreatureTemplate);
        effectsCreature.name = "effectsCreature";
        Text effectText = effectsCreature.transform.Find("text").gameObject.GetComponent<Text>();
        // The text starts empty, so the check at the end can tell whether any entry was added.
        effectText.text = "";

        List<Guid> effectIdsWorkingForMe = moreCardInfo_Data.effectIdsWorkingForMe;
        foreach (Guid effectId in effectIdsWorkingForMe)
        {
            // An id missing from the effects dictionary produces a marker string instead of
            // throwing.
            IGameToClient_Effect effect = effects.ContainsKey(effectId) ? effects[effectId] : null;

            effectText.text += effect == null ? "!->BUG<-!" :
                ClientMetadata.userInfo.guid == effect.userId?
                getEffectDisplayName(effect, getSelectedIDeckId, getMyCardIdByEntityId) :
                getEffectDisplayName(effect, getSelectedEnemyDeckId, getEnemyCardIdByEntityId);
            // The separator goes after every entry except the last. With ids A and B, A is
            // followed by the dashed line and B is not.
            if (effectId != effectIdsWorkingForMe[effectIdsWorkingForMe.Count - 1])
                effectText.text += "\n------------\n";
        }
        // If the list was empty, the window is hidden but still returned, so the caller can always
        // parent it.
        if (effectText.text == "")
            effectsCreature.transform.gameObject.SetActive(false);
        return effectsCreature;
    }

    /// <summary>
    /// Returns the source card's display name on the first line and the effect description on the
    /// second. The source card is found from the effect's parentEntityId in the chosen deck.
    /// </summary>
    private string getEffectDisplayName(
        IGameToClient_Effect effect,
        FUNC_GENERIC_VOID<Guid> getSelectedDeckId,
        FUNC__GENERIC1___GENERIC2<Guid, Guid> getCardIdByEntityId)
    {
        string effectText = "";
        Guid selectedDeckId = getSelectedDeckId.Invoke();
        Guid cardId = getCardIdByEntityId.Invoke(effect.parentEntityId);
        Deck_Card card = ClientMetadata.getCardByDeckIdCardId(selectedDeckId, cardId);
        effectText += card.getDisplayName() + "\n";
        var skill = effect.skill;
        // Attack and hp skills hold JSON change values. Ability skills hold one of three keywords,
        // and any other keyword adds nothing after the card name.
        switch (skill.getName())
        {
            case Deck_Card_Skill_Name.attack: effectText += getEffectChangingCharacteristics("Урон", skill.getValue()); break;
            case Deck_Card_Skill_Name.hp: effectText += getEffectChangingCharacteristics("Здоровье", skill.getValue()); break;
            case Deck_Card_Skill_Name.ability: switch (skill.getValue())
                {
                    case "firstHit": effectText += "Первый удар"; break;
                    case "flying": effectText += "Летающее существо"; break;
                    case "archer": effectText += "Стрелок"; break;
                }
                break;
        }

        return effectText;
    }

    /// <summary>
    /// Formats a JSON change as a signed amount before the label. For example,
    /// {"sign":"plus","shift":2} with "Урон" gives "+2 Урон". Any sign other than "plus" gives a
    /// minus.
    /// </summary>
    private string getEffectChangingCharacteristics(string effectName, string effectValue)
    {
        ChangeNumberValue effectJsonValue = Kernel.JSON.deserialize<ChangeNumberValue>(effectValue);
        if (effectJsonValue.sign == "plus")
            return String.Format("+{0} {1}", effectJsonValue.shift, effectName);
        else
            return String.Format("-{0} {1}", effectJsonValue.shift, effectName);
    }

}
