/*
 * Builds a sample road scene from the command-line arguments, each of which must be a RoadState
 * name, and then exercises it while printing the results. The stub engine never runs Awake, so the
 * script sends it by hand to RoadSetup and then to Main. It then switches the vehicle to every
 * RoadState in declaration order and prints which car is driven, what the camera follows, the
 * tutorial flag and that car's units left. Last, it raises the road component's public flags one
 * at a time and sends Update after each, printing the child count of every part and of the road.
 */
using System;
using System.Linq;
using UnityEngine;

var fill = ExampleScene.Build(args);
// Both singletons are looked up in the scene that Build has just filled.
var (setup, main) = (RoadSetup.Instance, Main.Instance);
setup.gameObject.SendMessage("Awake");
main.gameObject.SendMessage("Awake");
Console.WriteLine($"Units left {string.Join(" ", setup.roadUnits.Select(u => u.unitsOfThisStateLeft))}, driving {main.carController.gameObject.name}");
foreach (var state in Enum.GetValues<RoadState>())
{
    setup.SetVehicle(state);
    var car = main.carController;
    Console.WriteLine($"{state}: driving {car.gameObject.name}, camera on {main.carCamera.playerCar.gameObject.name}, tutorial {main.tutorial.activeSelf}, units left {setup.GetRoadEntity(car).unitsOfThisStateLeft}");
}

foreach (var flag in new[] { "startReplacing", "startRemoving", "startReplacing", "startDetaching" })
{
    // GetField with no binding flags finds only public instance fields, so each flag name must be
    // one of them; startReplacing is raised a second time after the removal step.
    typeof(FillRoadPartsWithUnits).GetField(flag).SetValue(fill, true);
    fill.gameObject.SendMessage("Update");
    Console.WriteLine($"{flag}: children {string.Join(" ", fill.originalParts.Select(p => p.transform.childCount))}, road {fill.transform.childCount}");
}

public static class ExampleScene
{
    /// <summary>
    /// Each RoadState gets one inactive car with a Rigidbody and a controller on the same object,
    /// and its RoadUnit count starts at 0. No arguments give an empty originalParts.
    /// </summary>
    public static FillRoadPartsWithUnits Build(params string[] pieces)
    {
        new GameObject("Camera").AddComponent<Camera>();
        var main = new GameObject("Main").AddComponent<Main>();
        main.carCamera = new GameObject("CarCamera").AddComponent<RCCCarCamera>();
        main.tutorial = new GameObject("Tutorial");
        main.tutorial.SetActive(false);
        // Enum.GetValues returns the states in value order, so roadUnits[i] belongs to the i-th
        // RoadState; for example, index 4 is Pile.
        new GameObject("RoadSetup").AddComponent<RoadSetup>().roadUnits = Enum.GetValues<RoadState>().Select(state =>
        {
            var car = new GameObject(state + "Car");
            car.AddComponent<Rigidbody>();
            car.SetActive(false);
            return new RoadUnit { carForThisState = car.AddComponent<RCCCarControllerV2>() };
        }).ToArray();
        var fill = new GameObject("Road").AddComponent<FillRoadPartsWithUnits>();
        fill.originalParts = pieces.Select(state =>
        {
            var piece = new GameObject(state);
            // The pieces are parented under the road, so the road's childCount includes them.
            piece.transform.SetParent(fill.transform);
            piece.AddComponent<RoadReplacer>().currentRoadState = Enum.Parse<RoadState>(state);
            return piece;
        }).ToArray();
        // The unit template stays a separate root object and is not counted among the road's
        // children.
        fill.unit = new GameObject("Unit");
        return fill;
    }
}
