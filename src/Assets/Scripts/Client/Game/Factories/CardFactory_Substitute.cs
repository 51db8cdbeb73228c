/*
 * Holds a card's cost, damage and health values as plain strings.
 */
using UnityEngine;

public class CardFactory_Substitute {

    public string cost;
    public string damage;
    public string health;
}
