/*
 * Builds every view group of the game screen from the prefab map GameRoot assembles, with one
 * named inner dictionary per group. Each group is looked up by its key. A missing key gives an
 * empty dictionary instead of an exception, so that view receives no prefabs and its own lookups
 * take their fallbacks. The fields are public because GameManager and the state machine reach each
 * view directly.
 */
using System.Collections.Generic;
using Assets.Scenes.Game.GameManager_.VIEW.canvas;
using Assets.Scenes.Game.GameManager_.VIEW.canvas.CardsInHand;
using Assets.Scenes.Game.GameManager_.VIEW.canvas.Controls;
using Assets.Scenes.Game.GameManager_.VIEW.field;
using Assets.Scenes.Game.GameManager_.VIEW.field.MinionsOnField;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Entities_;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Players;
using UnityEngine;


namespace Assets.Scenes.Game.GameManager_.VIEW
{
    internal class ViewDistributor
    {
        public FieldElements field;
        public MinionsOnField_I minionsOnField_I;
        public MinionsOnField_Enemy minionsOnField_Enemy;

        public CanvasElements canvas;
        public CardsInHand_I cardsInHand_I;
        public CardsInHand_Enemy cardsInHand_Enemy;
        public MoreInfoCard moreInfoCard;
        public PhaseButton_VIEW phaseButton_VIEW;

        /// <summary>
        /// The keys are case-sensitive and must match GameRoot exactly, for example "fieldElements"
        /// and "MinionsOnField_I". A key renamed on one side only leaves that view built from an
        /// empty dictionary.
        /// </summary>
        public ViewDistributor(Dictionary<string, Dictionary<string, GameObject>> prefabs)
        {
            var fieldElements = prefabs.ContainsKey("fieldElements") ? prefabs["fieldElements"] : new Dictionary<string, GameObject>();
            field = new FieldElements(fieldElements);

            var minionsOnField_I = prefabs.ContainsKey("MinionsOnField_I") ? prefabs["MinionsOnField_I"] : new Dictionary<string, GameObject>();
            this.minionsOnField_I = new MinionsOnField_I(minionsOnField_I);

            var minionsOnField_Enemy = prefabs.ContainsKey("MinionsOnField_Enemy") ? prefabs["MinionsOnField_Enemy"] : new Dictionary<string, GameObject>();
            this.minionsOnField_Enemy = new MinionsOnField_Enemy(minionsOnField_Enemy);

            var canvasElements = prefabs.ContainsKey("canvasElements") ? prefabs["canvasElements"] : new Dictionary<string, GameObject>();
            canvas = new CanvasElements(canvasElements);

            var phaseButton_VIEW = prefabs.ContainsKey("PhaseButton_VIEW") ? prefabs["PhaseButton_VIEW"] : new Dictionary<string, GameObject>();
            this.phaseButton_VIEW = new PhaseButton_VIEW(phaseButton_VIEW);

            var cardsInHand_I = prefabs.ContainsKey("CardsInHand_I") ? prefabs["CardsInHand_I"] : new Dictionary<string, GameObject>();
            this.cardsInHand_I = new CardsInHand_I(cardsInHand_I);

            var cardsInHand_Enemy = prefabs.ContainsKey("CardsInHand_Enemy") ? prefabs["CardsInHand_Enemy"] : new Dictionary<string, GameObject>();
            this.cardsInHand_Enemy = new CardsInHand_Enemy(cardsInHand_Enemy);

            var moreInfoCard = prefabs.ContainsKey("moreInfoCard") ? prefabs["moreInfoCard"] : new Dictionary<string, GameObject>();
            this.moreInfoCard = new MoreInfoCard(moreInfoCard);
        }
    }
}
