/*
 * Tracks road units per road state, keeps a lazily found singleton, and switches which car the
 * player drives. Awake can wipe PlayerPrefs first. It then derives each unit's remaining count
 * from the RoadReplacer objects in the scene and activates the starting state's car. SetVehicle
 * freezes and hides the car currently stored in Main. It then enables the chosen state's car,
 * hands it control and repoints the camera at it.
 */
using System.Linq;
using UnityEngine;

public class RoadSetup : MonoBehaviour
{
    private static RoadSetup _instance;

    public static RoadSetup Instance
    {
        get
        {
            if (_instance == null)
            {
                // Covers access before Awake has run, or when no instance has been assigned yet.
                _instance = FindObjectOfType<RoadSetup>();
            }

            return _instance;
        }
    }

    public RoadUnit[] roadUnits;

    public RoadState startingRoadState;

    public bool doClearPrefs = false;

    private void Awake()
    {
        if (doClearPrefs)
        {
            PlayerPrefs.DeleteAll();
        }

        if (_instance == null)
        {
            _instance = this;
        }

        var roadReplacers = FindObjectsOfType<RoadReplacer>();
        if (roadReplacers != null)
        {
            roadUnits[0].unitsOfThisStateLeft = roadReplacers.Count((r) => r.currentRoadState == RoadState.Bush);
            roadUnits[1].unitsOfThisStateLeft = roadReplacers.Count((r) => r.currentRoadState == RoadState.BadAsphalt);
            // From index 2 on, each count is cumulative: it adds that state's replacers to the
            // previous count. For example, 3 BadAsphalt, 2 Ground and 1 Stones give 3, 5 and 6 for
            // indices 1–3. Bush (index 0) stays separate.
            roadUnits[2].unitsOfThisStateLeft = roadUnits[1].unitsOfThisStateLeft + roadReplacers.Count((r) => r.currentRoadState == RoadState.Ground);
            roadUnits[3].unitsOfThisStateLeft = roadUnits[2].unitsOfThisStateLeft + roadReplacers.Count((r) => r.currentRoadState == RoadState.Stones);
            roadUnits[4].unitsOfThisStateLeft = roadUnits[3].unitsOfThisStateLeft + roadReplacers.Count((r) => r.currentRoadState == RoadState.Pile);
            roadUnits[5].unitsOfThisStateLeft = roadUnits[4].unitsOfThisStateLeft + roadReplacers.Count((r) => r.currentRoadState == RoadState.FreshAsphalt);
        }

        SetVehicle(startingRoadState);
    }

    public void SetVehicle(RoadState roadState)
    {
        // The enum's integer value indexes roadUnits directly, so the array must follow
        // RoadState's order.
        SetVehicle((int)roadState);
    }

    public void SetVehicle(int roadStateInd)
    {
        // Unparents the camera first, so it is not disabled if it is a child of the car
        // deactivated below.
        Camera.main.transform.SetParent(null);


        if (Main.Instance.carController != null)
        {
            Main.Instance.carController.canControl = false;
            var carRb = Main.Instance.carController.GetComponentInParent<Rigidbody>();
            if (carRb != null)
            {
                // Makes the stored car kinematic with zero velocity, so it keeps no momentum while
                // hidden or when reused.
                carRb.isKinematic = true;
                carRb.velocity = Vector3.zero;
                carRb.angularVelocity = Vector3.zero;
            }
            Main.Instance.carController.gameObject.SetActive(false);
        }

        roadUnits[roadStateInd].carForThisState.gameObject.SetActive(true);
        Main.Instance.carController = roadUnits[roadStateInd].carForThisState;
        Main.Instance.carController.canControl = true;
        var carRbNew = Main.Instance.carController.GetComponentInParent<Rigidbody>();
        if (carRbNew != null)
        {
            // The new car re-enters physics starting at rest.
            carRbNew.isKinematic = false;
            carRbNew.velocity = Vector3.zero;
            carRbNew.angularVelocity = Vector3.zero;
        }

        Main.Instance.carCamera.playerCar = roadUnits[roadStateInd].carForThisState.transform;
        Main.Instance.cam_place_id = 0;
        // Awake calls this method too, so the tutorial only shows once Main reports it has woken.
        if(Main.Instance.hasAwaken)
        {
            Main.Instance.ShowTutorial();
        }
    }

    public RoadUnit GetRoadEntity(RCCCarControllerV2 curCarCtrl)
    {
        // Returns the default value when no unit's car matches the given controller.
        return roadUnits.FirstOrDefault((r) => r.carForThisState.Equals(curCarCtrl));
    }
}
