/*
 * These xUnit tests build a fresh scene through ExampleScene and drive its components by sending
 * Awake and Update by hand, then check fields, parents and activity flags. Because the stub scene
 * list is static, Dispose has to clear it after each test, or FindObjectOfType and the cached
 * singletons would pick up objects from an earlier test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTests : System.IDisposable
{
    public void Dispose()
    {
        // Only root objects are destroyed, since DestroyImmediate removes their children
        // recursively. ToList is taken first because destroying removes entries from the scene
        // list.
        Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToList().ForEach(t => Object.DestroyImmediate(t.gameObject));
    }

    [Fact]
    public void FlagsReplaceRemoveAndDetachEachPartsUnit()
    {
        var fill = ExampleScene.Build("Bush", "Ground");
        var unit = fill.unit.transform;
        (unit.localPosition, unit.localRotation, unit.localScale) = (new Vector3(1, 2, 3), new Quaternion(0, 1, 0, 0), new Vector3(2, 2, 2));
        var parts = fill.originalParts.Select(p => p.transform).ToArray();
        // The flag is set through ref so the test can assert that one Update clears it. The helper
        // returns each part's only child, or null when the part has no child or more than one.
        Transform[] Tick(ref bool flag)
        {
            flag = true;
            fill.gameObject.SendMessage("Update");
            Assert.False(flag);
            return parts.Select(p => p.childCount == 1 ? p.GetChild(0) : null).ToArray();
        }

        var copies = Tick(ref fill.startReplacing);
        // Each copy must carry the template's local position, rotation and scale.
        Assert.All(copies, c => Assert.Equal((unit.localPosition, unit.localRotation, unit.localScale), (c.localPosition, c.localRotation, c.localScale)));
        Tick(ref fill.startRemoving);
        // The removed copies are destroyed, so they compare equal to null.
        Assert.All(copies, c => Assert.True(c == null));
        copies = Tick(ref fill.startReplacing);
        // After detaching, no part has a child, so every entry is null.
        Assert.All(Tick(ref fill.startDetaching), Assert.Null);
        // The detached copies are re-parented to the road itself.
        Assert.All(copies, c => Assert.Same(fill.transform, c.parent));
    }

    [Fact]
    public void AwakeCountsUnitsAndDrivesTheStartingCar()
    {
        // Seven pieces are used: one Bush, two BadAsphalt, one Ground, one Stones and two
        // FreshAsphalt, with no Pile.
        ExampleScene.Build("Bush", "BadAsphalt", "BadAsphalt", "Ground", "Stones", "FreshAsphalt", "FreshAsphalt");
        var setup = RoadSetup.Instance;
        setup.startingRoadState = RoadState.Ground;
        setup.gameObject.SendMessage("Awake");
        // These are the expected per-state counts, listed in RoadState order.
        Assert.Equal(new[] { 1, 2, 3, 4, 4, 6 }, setup.roadUnits.Select(u => u.unitsOfThisStateLeft));
        // roadUnits[2] is the Ground car, so the starting state's car must be driven and
        // controllable while the tutorial stays hidden.
        Assert.Equal((setup.roadUnits[2].carForThisState, true, false), (Main.Instance.carController, Main.Instance.carController.canControl, Main.Instance.tutorial.activeSelf));
    }

    [Fact]
    public void SetVehicleSwapsTheDrivenCar()
    {
        // Even with no pieces, all six units and their cars exist.
        ExampleScene.Build();
        var (setup, main) = (RoadSetup.Instance, Main.Instance);
        setup.gameObject.SendMessage("Awake");
        main.gameObject.SendMessage("Awake");
        var (old, car) = (main.carController, setup.roadUnits[4].carForThisState);
        var (oldBody, body) = (old.GetComponentInParent<Rigidbody>(), car.GetComponentInParent<Rigidbody>());
        (oldBody.velocity, body.velocity, body.isKinematic, main.cam_place_id) = (new Vector3(1, 0, 0), new Vector3(1, 0, 0), true, 3);
        setup.SetVehicle(RoadState.Pile);
        // The old car is expected to be made uncontrollable, kinematic and hidden, and the Pile
        // car controllable, non-kinematic and shown.
        Assert.Equal((false, true, false, true, false, true), (old.canControl, oldBody.isKinematic, old.gameObject.activeSelf, car.canControl, body.isKinematic, car.gameObject.activeSelf));
        Assert.Equal((Vector3.zero, Vector3.zero, car, car.transform, 0, true), (oldBody.velocity, body.velocity, main.carController, main.carCamera.playerCar, main.cam_place_id, main.tutorial.activeSelf));
    }

    [Fact]
    public void GetRoadEntityFindsTheUnitOfACar()
    {
        ExampleScene.Build();
        var setup = RoadSetup.Instance;
        Assert.Same(setup.roadUnits[3], setup.GetRoadEntity(setup.roadUnits[3].carForThisState));
        // A controller that belongs to no unit yields null.
        Assert.Null(setup.GetRoadEntity(new GameObject().AddComponent<RCCCarControllerV2>()));
    }
}
