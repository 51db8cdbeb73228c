/*
 * Places and removes field markers under the root container. showTiles creates choice tiles at the
 * portal, and optionally at the camp. The hasMyTiles flag stops duplicates until hidingTiles runs.
 * The portal area is a single named instance that hidingPortalArea looks up by name.
 */
using Assets.Scenes.Game.GameManager_;
using System.Collections.Generic;
using UnityEngine;

class FieldElements : MonoBehaviour
{
    private GameObject rootContainer;
    private GameObject tilesOfTheChoice;
    private GameObject portalArea;


    /// <summary>
    /// Set by showTiles and cleared by hidingTiles, so a second show without a hide does nothing.
    /// </summary>
    private bool hasMyTiles;

    public FieldElements(Dictionary<string, GameObject> prefabs)
    {
        rootContainer = prefabs.ContainsKey("root") ? prefabs["root"] : null;
        tilesOfTheChoice = prefabs.ContainsKey("tilesOfTheChoice") ? prefabs["tilesOfTheChoice"] : null;
        portalArea = prefabs.ContainsKey("portalArea") ? prefabs["portalArea"] : null;
        hasMyTiles = false;
    }

    public void showTiles(bool needRenderTilesInCamp)
    {
        if (hasMyTiles)
            return;
        hasMyTiles = true;

        Vector3 positionTilesInPortal = new Vector3(6.65f, 0.02f, 1.9f);
        var portalTiles = Instantiate(tilesOfTheChoice, positionTilesInPortal, Quaternion.identity);
        portalTiles.transform.SetParent(rootContainer.transform);
        // hidingTiles finds this object by calling getNewId with the same arguments, so both
        // places rely on it giving the same name.
        portalTiles.name = Kernel.ID.getNewId("portal", tilesOfTheChoice.name);

        // The portal tiles are always created, and the camp tiles only when asked for.
        if (!needRenderTilesInCamp)
            return;
        Vector3 positionTilesInCamp = new Vector3(6.65f, 0.02f, 4.7f);
        var campTiles = Instantiate(tilesOfTheChoice, positionTilesInCamp, Quaternion.identity);
        campTiles.transform.SetParent(rootContainer.transform);
        campTiles.name = Kernel.ID.getNewId("camp", tilesOfTheChoice.name);
    }

    public void hidingTiles()
    {
        GameObject.Destroy(GameObject.Find(Kernel.ID.getNewId("portal", tilesOfTheChoice.name)));
        GameObject.Destroy(GameObject.Find(Kernel.ID.getNewId("camp", tilesOfTheChoice.name)));
        hasMyTiles = false;
    }

    public void showPortalArea()
    {
        Vector3 position = new Vector3(7.9f, 0.02f , 0);
        var instance = Instantiate(portalArea, position, Quaternion.identity);
        // The fixed name is what hidingPortalArea searches for. Each call adds another instance,
        // and one hide removes only the first one found.
        instance.name = "portalArea";
        instance.transform.SetParent(rootContainer.transform);
    }

    public void hidingPortalArea()
    {
        // Transform.Find looks at direct children by name, which matches how showPortalArea
        // parents the instance.
        Transform gameObjectTransfrom = rootContainer.transform.Find("portalArea");
        if (gameObjectTransfrom != null)
            GameObject.Destroy(gameObjectTransfrom.gameObject);
    }

}
