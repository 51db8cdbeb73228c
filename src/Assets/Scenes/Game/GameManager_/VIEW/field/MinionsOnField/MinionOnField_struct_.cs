/*
 * Holds what is needed to draw one minion on the field: its avatar name, location and slot, active
 * flag, damage, health and a behaviour Type.
 */
using Kernel;
using System;

namespace Assets.Scenes.Game.GameManager_.VIEW.field.MinionsOnField
{
    public struct MinionOnFieldStruct
    {
        public string avatarName;
        public ENTITY_ON_FIELD_LOCATION_TYPE location;
        public int locationIndex;
        public bool isActive;

        public int damage;
        public int health;
        public Type scriptBEHAVIOR;
    }
}
