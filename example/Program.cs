// The example: plays the engine's part for one short scene, presses the player's buttons as the UI
// would, and prints what each ability changed.
using UnityEngine;

// A fixed seed makes the random picks repeat, such as the hatchling template, so every run prints
// the same output.
Random.InitState(1);
var scene = DemoScene.Build();
var player = scene.player;
var game = LANRIDOR.GameManager.Instance;
var satiety = player.GetAbility<Satiety>();
var status = player.GetAbility<LayEggStatus>();
var layEgg = player.GetAbility<LayEggAbility>();
var allys = player.GetAbility<GetAllysAbility>();
var fly = player.GetAbility<FlyAbility>();
var jump = player.GetAbility<LongJumpAbility>();
// One frame sends Start to every behaviour. Abilities run AbilityStart, stats fill to their
// maximum and level values apply before anything is printed.
Frames(1);

var hand = player.GetAbility<CarryWeaponAbility>().hands[0];
Show($"weapon in each hand: {hand.GetComponentsInChildren<Transform>(true)[1].gameObject.name}");
Show($"look: player variant {player.GetAbility<CustomizeMaterialAbility>().selected}, bot variant {scene.bot.GetAbility<CustomizeMaterialAbility>().selected}");
Show($"level 1 stats: fatigue {player.GetAbility<FatigueAbility>().currentFatigue}, flight distance {player.GetAbility<FlightDistanceAbility>().currentDistance}, "
    + $"flight speed {player.GetAbility<FlightSpeedAbility>().currentSpeed}, flight vector {player.GetAbility<FlightVectorAbility>().currentVector}, egg grow time {player.GetAbility<GrowEggAbility>().currentGrowTime}");

// Satiety starts full at 100, so lowering it to 20 leaves room for the meal to show.
satiety.Value = 20;
scene.Enter(scene.food);
player.GetAbility<EatAbility>().Act();
// Six 0.05 s frames, 0.3 s in all.
Frames(6, .05f);
Print("ate the food");

if (layEgg.active)
    layEgg.Act();
Frames(1);
Print("laid an egg");
// Twenty-one one-second frames move Time.time on by 21 s, which the egg compares with its layer's
// current grow time.
Frames(21, 1);
Print("the egg hatched");

// The bot has to be in the shared trigger before recruiting acts.
scene.Enter(scene.bot.gameObject);
allys.Act();
Print("recruited the bot: " + game.info);

fly.Activate();
// Ten 0.1 s frames, one second in all.
Frames(10);
Print("flew for a second");
scene.Enter(scene.ground);
Show($"over ground: land button shown {fly.landButton.activeSelf}");
fly.Deactivate();
Frames(1);
Print("landed");

jump.Act();
Frames(5);
Print("long jump in the air");
// No collisions are simulated, so the landing contact is sent by hand with an upward normal.
// Animal passes it on to each registered collision checker.
player.gameObject.SendMessage("OnCollisionEnter", new Collision(scene.ground, new ContactPoint(player.transform.position, Vector3.up)));
Frames(1);
Print("long jump ended");
Show($"bot wanders towards {scene.bot.GetAbility<MoveAbility>().moveDirection}, flying {scene.bot.GetAbility<FlyAbility>().active}");

void Frames(int count, float length = .1f)
{
    for (int i = 0; i < count; i++)
        Engine.Frame(length);
}

void Print(string what)
{
    Show($"{what}: money {game.money}, satiety {satiety.Value:0}, egg status {status.Value:0}, allies {allys.allies.Count}, "
        + $"cockroaches {CockroachesCounter.Instance.Count}, position {player.transform.position}, flying {fly.active}");
}

void Show(string text)
{
    System.Console.WriteLine(text);
}
