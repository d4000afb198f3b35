// Builds the example's scene as the editor would hold it: the managers, the prefabs, the player
// holding every ability, a wandering bot, food and ground. The tests build their scenes with it too.
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DemoScene
{
    /// <summary>
    /// Both are Animal components of instantiated copies, not of the templates that the builders
    /// below return.
    /// </summary>
    public Animal player, bot;
    /// <summary>
    /// food, specialFood and ground are built straight into the scene. allyPrefab is the template
    /// that the bot and hatched cockroaches are copied from.
    /// </summary>
    public GameObject food, specialFood, ground, allyPrefab;

    /// <summary>
    /// level goes to Application.LoadLevel, and abilityLevel becomes every player ability's level.
    /// With the defaults both are 1, so abilities read inMenu as false.
    /// </summary>
    public static DemoScene Build(int level = 1, int abilityLevel = 1)
    {
        // This must come first. It destroys every root object that is not an asset, so anything
        // built earlier would be lost. It also sets the loadedLevel that each ability reads in
        // Awake.
        Application.LoadLevel(level);

        // Each of these components sets its static Instance in Awake, and other code reaches them
        // through it.
        var managers = new GameObject("managers");
        managers.AddComponent<LANRIDOR.GameManager>();
        managers.AddComponent<UIController>();
        managers.AddComponent<CockroachesCounter>();
        var prefabs = managers.AddComponent<GamePrefabs>();

        // The ally template is made first so the prefab list can hold it. An egg hatches copies
        // picked from that list, so with this single entry every hatchling matches the bot.
        var scene = new DemoScene { allyPrefab = Cockroach() };
        prefabs.allys = new[] { scene.allyPrefab };
        prefabs.cockroachSimulatorItems.egg = new GameObject("egg", true);
        prefabs.cockroachSimulatorItems.egg.AddComponent<CockroachEgg>();

        // As in Unity, Instantiate points the copy's references into its own hierarchy at the
        // copy. So eat.trigger, the fly buttons and the hands name the copy's children.
        scene.player = Object.Instantiate(Player(abilityLevel)).GetComponent<Animal>();
        scene.bot = Object.Instantiate(scene.allyPrefab, new Vector3(5, 0, 0), Quaternion.identity).GetComponent<Animal>();
        scene.food = Food("food");
        scene.specialFood = Food("specialFood");
        // Ground is the layer that the layerMask built in Fly selects.
        scene.ground = new GameObject("ground") { layer = LayerMask.NameToLayer("Ground") };
        scene.ground.AddComponent<Collider>();
        return scene;
    }

    // What the player's trigger sends when an object comes in or goes out.
    public void Enter(GameObject item)
    {
        // Enter and Exit take the place of the engine's trigger events. The message goes to the
        // trigger held by the eat ability, which eat, fly and ally recruiting share, so one call
        // reaches every registered checker. The item needs a Collider, as the objects built here
        // have.
        player.GetAbility<EatAbility>().trigger.gameObject.SendMessage("OnTriggerEnter", item.GetComponent<Collider>());
    }

    public void Exit(GameObject item)
    {
        player.GetAbility<EatAbility>().trigger.gameObject.SendMessage("OnTriggerExit", item.GetComponent<Collider>());
    }

    /// <summary>
    /// The tag doubles as the name. With size 2, Food.Eat adds amount / 2 to progress, so eating
    /// 0.5 at a time finishes after four calls. isSpecial is true only for the specialFood tag.
    /// </summary>
    static GameObject Food(string tag)
    {
        var go = new GameObject(tag) { tag = tag };
        go.AddComponent<Collider>();
        var food = go.AddComponent<Food>();
        food.size = 2;
        food.isSpecial = tag == "specialFood";
        return go;
    }

    static GameObject Player(int level)
    {
        var root = Body("player", "Player");
        root.GetComponent<Animal>().audioSource = root.AddComponent<AudioSource>();
        // This one trigger child serves eat, fly and GetAllysAbility, each of which is given it
        // below.
        var trigger = Child(root, "trigger").AddComponent<PlayerTriggerCollider>();
        trigger.gameObject.AddComponent<Collider>();

        root.AddComponent<Health>();
        root.AddComponent<Satiety>();
        root.AddComponent<Endurance>();
        root.AddComponent<LayEggStatus>().maxValue = 50;
        root.AddComponent<GrowEggAbility>().growTimes = new float[] { 30, 20, 10 };
        root.AddComponent<FatigueAbility>().perLevelStats = new float[] { 20, 15, 10 };
        root.AddComponent<FlightDistanceAbility>().perLevelStats = new float[] { 1, 2, 3 };
        root.AddComponent<FlightSpeedAbility>().perLevelStats = new float[] { 2, 3, 4 };
        root.AddComponent<FlightVectorAbility>().perLevelStats = new float[] { 30, 45, 60 };
        root.AddComponent<MoveAbility>();

        var eat = root.AddComponent<EatAbility>();
        eat.trigger = trigger;
        eat.buttonSprite = new Sprite { name = "eat" };
        eat.actionSound = new AudioClip { name = "crunch" };

        var fly = Fly(root);
        fly.trigger = trigger;
        fly.flyButton = Child(root, "fly button");
        fly.landButton = Child(root, "land button");
        fly.controls = Child(root, "fly controls");
        // The list is created in Fly, so this Add has to come after that call.
        fly.abilitiesToDeactivate.Add(eat);

        root.AddComponent<LongJumpAbility>().jumpButton = Child(root, "jump button").AddComponent<Button>();
        root.AddComponent<WallMoveAbility>();
        Child(root, "egg layer").AddComponent<LayEggAbility>();
        root.AddComponent<GetAllysAbility>().triggerCollider = trigger;
        root.AddComponent<MakeChildAbility>();

        var carry = root.AddComponent<CarryWeaponAbility>();
        carry.weapons = new[] { new GameObject("sword", true), new GameObject("club", true) };
        carry.hands = new[] { Child(root, "left hand").transform, Child(root, "right hand").transform };

        // The player's stored look.
        root.GetComponent<CustomizeMaterialAbility>().selected = 2;

        // This runs last so every ability added above gets the level, children such as the egg
        // layer included, active or not. The level is set on the template before it is copied and
        // started, so UpdateLevel, called from AbilityStart, already sees it.
        foreach (var ability in root.GetComponentsInChildren<Ability>(true))
            ability.level = level;
        return root;
    }

    /// <summary>
    /// The ally template behind the bot and the hatched cockroaches. It has no trigger child, so
    /// its FlyAbility gets no trigger.
    /// </summary>
    static GameObject Cockroach()
    {
        var root = Body("cockroach", "ally");
        root.AddComponent<Health>();
        root.AddComponent<AllyAbility>();
        root.AddComponent<MoveAbility>();
        Fly(root);
        root.AddComponent<PathFindAbility>();
        root.AddComponent<RandomMoveAbility>().randomTimeRange = new Vector2(2, 5);
        return root;
    }

    /// <summary>
    /// The body shared by both templates. Animal's rb and animator are filled here because
    /// MoveAbility sets animal.rb.velocity and the animator's move flag, and its tick would fail
    /// without them.
    /// </summary>
    static GameObject Body(string name, string tag)
    {
        var root = new GameObject(name, true) { tag = tag };
        root.AddComponent<Collider>();
        var animal = root.AddComponent<Animal>();
        animal.rb = root.AddComponent<Rigidbody>();
        var model = Child(root, "model");
        animal.animator = model.AddComponent<Animator>();
        model.AddComponent<Renderer>();
        var particles = Child(root, "particles");
        particles.AddComponent<Renderer>().sharedMaterials = new[] { new Material { name = "sparks" } };
        particles.AddComponent<ParticleSystem>();

        // Three look variants; the middle one carries no extra object.
        root.AddComponent<CustomizeMaterialAbility>().customizables = new[]
        {
            Variant("brown", Child(root, "antennae")),
            Variant("black", null),
            Variant("golden", Child(root, "wings")),
        };
        return root;
    }

    /// <summary>
    /// Each variant has one material and, optionally, an object that comes with it.
    /// </summary>
    static CustomizeMaterialAbility.FlyCustomizables Variant(string material, GameObject additional)
    {
        return new CustomizeMaterialAbility.FlyCustomizables { materials = new[] { new Material { name = material } }, additional = additional };
    }

    static FlyAbility Fly(GameObject root)
    {
        var fly = root.AddComponent<FlyAbility>();
        // The mask holds only the Ground layer's bit, so if that layer were 8 the mask would be
        // 256.
        fly.layerMask = 1 << LayerMask.NameToLayer("Ground");
        // The list starts empty, so nothing is switched off until an ability is added.
        fly.abilitiesToDeactivate = new List<Ability>();
        return fly;
    }

    /// <summary>
    /// The child is parented through its transform and carries no other component until one is
    /// added.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }
}
