/*
 * Runs the Enemys controller outside Unity. It builds a tagged player 60 units along x with
 * health, a collider and a rigidbody, and an AI with a motor and an animated model. It calls
 * Start, then updates the AI and then its motor for 400 frames of 0.02 s, printing state every
 * 50th frame, once per simulated second.
 */
#:project src/Enemys.csproj
// The engine's part: a scene, Start once, then Update 50 times a second for 8 seconds.
using UnityEngine;

var player = new GameObject { tag = "Player" };
var status = player.AddComponent<Status>();
player.AddComponent<Collider>();
var body = player.AddComponent<Rigidbody>();
player.transform.position = new Vector3(60, 0, 0);
var ai = new GameObject().AddComponent<Enemys>();
var motor = ai.gameObject.AddComponent<CharacterMotor>();
ai.Model = new GameObject();
ai.Model.AddComponent<Animation>();
// Enum.Parse throws when the argument names no AItype member, and it matches names
// case-sensitively.
ai.AItypes = args.Length > 0 ? Enum.Parse<AItype>(args[0]) : AItype.Attacker;
Time.deltaTime = 0.02f;
ai.Start();
for (var frame = 1; frame <= 400; frame++) {
    Time.time += Time.deltaTime;
    ai.Update();
    motor.Update();
    var at = ai.transform.position;
    if (frame % 50 == 0) Console.WriteLine($"{Time.time:0.0}s x {at.x:0.0} z {at.z:0.0} {ai.Model.animation.playing} health {status.Health} push {body.force.magnitude:0}");
}
