/*
 * Editor-time tool, run via ExecuteInEditMode, that batch-edits child "unit" objects under a list
 * of road parts. Ticking one of three inspector flags triggers a one-shot pass on the next Update.
 * Replacing clones the unit prefab under every part, removing destroys each part's first child,
 * and detaching moves that first child up to the part's own parent. Each flag clears itself before
 * its loop, so a pass runs once per tick.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FillRoadPartsWithUnits : MonoBehaviour
{
    public GameObject[] originalParts;
    public GameObject unit;

    public bool startReplacing;
    public bool startRemoving;
    public bool startDetaching;

    private void Update()
    {
        if (startReplacing)
        {
            startReplacing = false;
            for (int i = 0; i < originalParts.Length; i++)
            {
                var newUnit = Instantiate(unit);
                newUnit.transform.SetParent(originalParts[i].transform);
                // Copies the prefab's own local transform so each clone sits at the same offset
                // relative to its new parent part.
                newUnit.transform.localPosition = unit.transform.localPosition;
                newUnit.transform.localRotation = unit.transform.localRotation;
                newUnit.transform.localScale = unit.transform.localScale;
            }
        }

        if(startRemoving)
        {
            startRemoving = false;
            for (int i = 0; i < originalParts.Length; i++)
            {
                // Every part must have at least one child here, because GetChild(0) throws
                // otherwise.
                var unitTr = originalParts[i].transform.GetChild(0);
                // DestroyImmediate is used because Destroy does not work outside play mode.
                DestroyImmediate(unitTr.gameObject);
            }
        }


        if(startDetaching)
        {
            startDetaching = false;
            for (int i = 0; i < originalParts.Length; i++)
            {
                var unitTr = originalParts[i].transform.GetChild(0);
                unitTr.SetParent(originalParts[i].transform.parent);
            }
        }

    }
}
