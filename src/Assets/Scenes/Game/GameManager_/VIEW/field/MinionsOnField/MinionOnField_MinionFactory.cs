/*
 * Fills a minion object from a MinionOnFieldStruct. It sets the object's name and loads the
 * picture material from the avatar name. It adds the behaviour script to the picture and sleep
 * children, and shows the sleep marker when the minion is not active. Damage and health are
 * written as text, and a negative value hides that child instead.
 */
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.VIEW.field.MinionsOnField
{
    public class MinionOnField_MinionFactory
    {
        public void fill(
            GameObject minionObj,
            string id,
            MinionOnFieldStruct minionOnFieldStruct
            )
        {
            minionObj.name = id;

            // picture
            {
                var avatarName = minionOnFieldStruct.avatarName;
                // A null or empty avatar name leaves the picture without a material.
                var materialAddress = string.IsNullOrEmpty(avatarName) ? null : $"Materials/Decks/Avatar/{avatarName}";
                minionObj.transform.Find("picture").gameObject.AddComponent(minionOnFieldStruct.scriptBEHAVIOR);
                minionObj.transform.Find("picture").gameObject.GetComponent<Renderer>().material = materialAddress == null ? null : Resources.Load<Material>(materialAddress);
            }

            // sleep
            minionObj.transform.Find("sleep").gameObject.AddComponent(minionOnFieldStruct.scriptBEHAVIOR);
            minionObj.transform.Find("sleep").gameObject.SetActive(!minionOnFieldStruct.isActive);

            // damage
            var damageInt = minionOnFieldStruct.damage;
            // A negative value stands for no damage, so the damage child is hidden rather than
            // showing a number.
            if (damageInt < 0)
            {
                minionObj.transform.Find("damage").gameObject.SetActive(false);
            }
            else
            {
                minionObj.transform.Find("damage").gameObject.GetComponent<TextMesh>().text = damageInt.ToString();
            }

            // health
            var healthInt = minionOnFieldStruct.health;
            // Health follows the same rule: a negative value hides the health child.
            if (healthInt < 0)
            {
                minionObj.transform.Find("health").gameObject.SetActive(false);
            }
            else
            {
                minionObj.transform.Find("health").gameObject.GetComponent<TextMesh>().text = healthInt.ToString();
            }
        }
    }
}
