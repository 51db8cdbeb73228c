/*
 * Requests a minion move to the clicked tile. The field index is the second separator-split part
 * of the tile's name, and the parent's Type picks the location: camp as first, portal as second,
 * anything else NONE.
 */
using Kernel;
using System;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.BEHAVIOR.field
{
    public class TilesOfTheChoice_Tile_BEHAVIOR : MonoBehaviour
    {
        private void OnMouseDown()
        {            
            var fieldIndex = Convert.ToInt32(this.name.Split(ID.separator)[1]);
            var idInfo = ID.getIdInfo(transform.parent.name);
            String type = idInfo["Type"];
            var enType = type == "camp"? ENTITY_ON_FIELD_LOCATION_TYPE.first : type == "portal" ? ENTITY_ON_FIELD_LOCATION_TYPE.second : ENTITY_ON_FIELD_LOCATION_TYPE.NONE;
            GameManager.moveMinion(enType, fieldIndex);
        }
    }
}
