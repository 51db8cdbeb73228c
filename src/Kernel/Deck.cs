/*
 * Holds a deck as the sign-in reply delivers it: Deck gathers its info, its hero, and its helpers
 * and cards keyed by Guid, with a count of copies per card id. Every type exposes public fields
 * plus getters that return those fields unchanged, so either way of access reads the same value.
 * Card numbers such as damage, health and prices are kept as strings, while the hero's health and
 * salary are ints.
 */
using System;
using System.Collections.Generic;
using Kernel.Deck_.Card_;
using Kernel.Deck_.Helper_;
using Kernel.Deck_.Hero_;

namespace Kernel.Deck_
{
    public class Deck
    {
        public Deck_Info info;
        public Deck_Hero hero;
        public Dictionary<Guid, Deck_Helper> helpers;
        public Dictionary<Guid, Deck_Card> cards;
        /// <summary>
        /// cards holds each card id once, so copies are counted only in this separate map.
        /// </summary>
        public Dictionary<Guid, int> cardCountMapById;   // сколько копий карты в колоде
    }

    public class Deck_Info
    {
        public Guid deckId;
        public string displayName;
        public string colorBackground;   // html цвет, например "#2E7D32"
        public string iconName;
        public string spellDisplayName;

        public Guid getDeckId() { return deckId; }
        public string getDisplayName() { return displayName; }
        public string getColorBackground() { return colorBackground; }
        public string getIconName() { return iconName; }
        public string getSpellDisplayName() { return spellDisplayName; }
    }
}

namespace Kernel.Deck_.Card_
{
    public class Deck_Card
    {
        public Guid id;
        public string displayName;
        public string avatarName;
        /// <summary>
        /// With prices "0 3", splitting on spaces gives index 1 = "3" as the mithril cost.
        /// </summary>
        public string prices;               // через пробел, [1] - стоимость в мифриле
        public string description;          // текст бестиария
        public string descriptionBehavior;  // текст на карте
        public string damage;
        public string health;
        public string type;                 // "spell" или тип существа
        public List<string> activityTypes;  // ключи creatureTypeDisplayNameMap

        public Guid getId() { return id; }
        public string getDisplayName() { return displayName; }
        public string getAvatarName() { return avatarName; }
        public string getPrices() { return prices; }
        public string getDescription() { return description; }
        public string getDescriptionBehavior() { return descriptionBehavior; }
        public string getDamage() { return damage; }
        public string getHealth() { return health; }
        public string getType() { return type; }
        public List<string> getActivityTypes() { return activityTypes; }
    }

    /// <summary>
    /// Values are numbered in declaration order: attack 0, hp 1, ability 2.
    /// </summary>
    public enum Deck_Card_Skill_Name
    {
        attack,
        hp,
        ability
    }

    public class Deck_Card_Skill
    {
        public Deck_Card_Skill_Name name;
        /// <summary>
        /// value is text in either shape: for attack or hp a JSON object such as
        /// {"sign":"minus","shift":2}, for ability a bare word such as flying.
        /// </summary>
        public string value;   // attack, hp: {"sign":"plus"|"minus","shift":N}; ability: firstHit, flying, archer

        public Deck_Card_Skill_Name getName() { return name; }
        public string getValue() { return value; }
    }
}

namespace Kernel.Deck_.Hero_
{
    public class Deck_Hero
    {
        public string avatar;
        public int health;
        public int salary;   // мифрил за ход
        public string displayName;
        public string description;

        public string getAvatar() { return avatar; }
        public int getHealth() { return health; }
        public int getSalary() { return salary; }
        public string getDisplayName() { return displayName; }
        public string getDescription() { return description; }
    }
}

namespace Kernel.Deck_.Helper_
{
    public class Deck_Helper
    {
        public string avatar;

        public string getAvatar() { return avatar; }
    }
}
