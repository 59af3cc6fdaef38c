// Does the engine's part on the stand-in: builds the level's scene, then plays it frame by frame.
using System;
using UnityEngine;
using UnityEngine.UI;

new GameObject("FPSReader").AddComponent<FPSReader>();
// The dialogs must be assigned before the first Engine.Frame, because GameDialogs.Awake runs on
// that frame and deactivates both of them.
var dialogs = new GameObject("GameDialogs").AddComponent<GameDialogs>();
dialogs.failedDialog = new GameObject("FailedDialog");
dialogs.completeDialog = new GameObject("CompleteDialog");
new GameObject("ObjectiveHandler").AddComponent<ObjectiveHandler>();
// The sound is tagged failsound and starts disabled, so its printed state later shows whether the
// crash switched it on.
var sound = new GameObject("FailSound") { tag = "failsound" }.AddComponent<AudioSource>();
sound.enabled = false;

var car = new GameObject("Car");
var controller = car.AddComponent<RCC_CarControllerV3>();
var player = car.AddComponent<playercar>();
player.front = car.AddComponent<Collider>();
player.back = car.AddComponent<Collider>();
player.playerSilder = new GameObject("HealthBar").AddComponent<Slider>();
player.addPlayerhealth = new GameObject("TopUpPanel");
player.damagecolor = new[] { new Material { name = "DamageRed" } };
var body = new GameObject("Body").AddComponent<MeshRenderer>();
body.gameObject.transform.SetParent(car.transform);
body.materials = new[] { new Material { name = "Paint" } };
// failsuccess gets the same damage material array as playercar, so both scripts paint with one
// material.
car.AddComponent<failsuccess>().damagecolor = player.damagecolor;
var wall = new GameObject("Wall") { tag = "damage" }.AddComponent<MeshRenderer>();
wall.materials = new[] { new Material { name = "Brick" } };
var goal = new GameObject("Goal") { tag = "success" }.AddComponent<Collider>();

// Each second of play is fifty frames of 0.02 s, so 10.5 s gives 525 frames, and each frame's
// length is scaled by Time.timeScale.
void Play(float seconds) { for (int i = 0; i < seconds * 50; i++) Engine.Frame(0.02f); }
void Drive(float speed, int direction)
{
    controller.speed = speed;
    controller.direction = direction;
    // One second of frames lets the car scripts react to the new speed and direction before the
    // bumpers are printed.
    Play(1);
    Console.WriteLine($"{speed} km/h, direction {direction}: front bumper {player.front.enabled}, back bumper {player.back.enabled}");
}

Console.WriteLine("Playing 10.5 s at 50 fps:");
Play(10.5f);
Drive(40, 1);
Drive(0, 1);
Drive(40, -1);
Drive(20, -1);
player.damaged();
Console.WriteLine($"damaged(): body is {body.materials[0]}");
// This takes the place of physics: it calls OnCollisionEnter on each script of the car, with the
// wall tagged damage.
car.SendMessage("OnCollisionEnter", new Collision { gameObject = wall.gameObject });
Console.WriteLine($"Crash: warning sound {sound.enabled}, wall is {wall.materials[0]}");
Play(0.4f);
Console.WriteLine($"0.4 s later the wall is {wall.materials[0]}");
Play(4.5f);
Console.WriteLine($"Failure dialog shown: {dialogs.failedDialog.activeSelf}, warning sound {sound.enabled}");
// totalObjectives is 1 by default, so a single goal trigger is enough to show the complete dialog.
car.SendMessage("OnTriggerEnter", goal);
Console.WriteLine($"Goal reached: complete dialog shown: {dialogs.completeDialog.activeSelf}");
// The tests show that health 18 opens the top-up panel and sets the time scale to 0, while health
// 19 does neither.
player.playerhealth = 18;
Play(0.1f);
Console.WriteLine($"Health 18: top-up panel shown {player.addPlayerhealth.activeSelf}, time scale {Time.timeScale}");
