// The scenes, built in code as Unity's scene files would hold them: each object the scripts look
// up, with its inspector values and onClick wiring. A plain name stands for each sprite.
using System;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Scenes
{
    static GameObject Make(string name, Transform parent, float x, float y, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) sprite.sprite = new Sprite(name);
        return go;
    }

    /// <summary>A UI object with a RectTransform of w x h pixels, and an Image when it has a sprite ("" for none).</summary>
    static GameObject Ui(string name, Transform parent, float x, float y, float w = 0, float h = 0, string sprite = null, params Type[] components)
    {
        var go = Make(name, parent, x, y, components.Prepend(typeof(RectTransform)).Concat(sprite == null ? new Type[0] : new[] { typeof(Image) }).ToArray());
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        if (sprite != null && sprite != "") go.GetComponent<Image>().sprite = new Sprite(sprite);
        return go;
    }

    static GameObject Button(string name, Transform parent, float x, float y, float w, float h, UnityAction onClick = null)
    {
        var go = Ui(name, parent, x, y, w, h, name, typeof(Button));
        if (onClick != null) go.GetComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    static Text Label(string name, Transform parent, float x, float y, string text = "")
    {
        var label = Ui(name, parent, x, y, 0, 0, null, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static void Map()
    {
        new GameObject("GameData", typeof(GameData), typeof(Audio));
        new GameObject("Exit", typeof(Exit));
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        var canvas = Ui("Canvas", null, 0, 0).transform;

        var scroll = Ui("ScrollSnapRect", canvas, 0, 0, 0, 0, null, typeof(ScrollSnapRect)).GetComponent<ScrollSnapRect>();
        var content = Ui("Content", scroll.transform, 0, 0).transform;
        for (int area = 1; area <= 3; area++)
        {
            var page = Ui("Area" + area, content, 960 + (area - 1) * 1920, 540, 1920, 1080, null, typeof(CanvasGroup), typeof(AreaLogic));
            page.GetComponent<AreaLogic>().scrollSnapRect = scroll;
            page.GetComponent<AreaLogic>().pageNumber = area - 1;
            for (int house = 1; house <= 5; house++)
            {
                int level = (area - 1) * 5 + house;
                var houses = Ui("House" + level, page.transform, -700 + (house - 1) * 350, 0, 200, 200, "HouseNoShine", typeof(Button), typeof(MapHouses)).GetComponent<MapHouses>();
                houses.LevelId = level;
                houses.ImageNoShine = new Sprite("HouseNoShine");
                houses.ImageShine = new Sprite("HouseShine");
                for (int star = 1; star <= 3; star++) Ui("Star" + star, houses.transform, -60 + (star - 1) * 60, 120, 50, 50, "Star");
            }
            Button("CheatCode", page.transform, 880, -460, 100, 100).AddComponent<CheatCode>().areaId = area;
            if (area > 1)
            {
                Ui("Panel_Locked", page.transform, 0, 0, 0, 0, null, typeof(Panel_Locked)).GetComponent<Panel_Locked>().areaId = area;
                Ui("Lock", page.transform.Find("Panel_Locked"), 0, 0, 1920, 1080, "Lock");
            }
        }

        var buttons = Ui("ScrollButtons", canvas, 0, 0, 0, 0, null, typeof(ScrollButtons));
        buttons.GetComponent<ScrollButtons>().scrollSnapRect = scroll;
        scroll.prevButton = Button("Prev", buttons.transform, 80, 540, 120, 120);
        scroll.nextButton = Button("Next", buttons.transform, 1840, 540, 120, 120);
        Ui("TotalMarblesTekst", canvas, 960, 1020, 0, 0, null, typeof(Text), typeof(TotalMarblesTekst));

        var blur = Ui("Blur", canvas, 0, 0, 0, 0, null, typeof(ActivateWhenActive)).GetComponent<ActivateWhenActive>();
        Ui("BlurArea", blur.transform, 960, 540, 1920, 1080, "Blur");
        var menu = Ui("MapMenu", canvas, 0, 0, 0, 0, null, typeof(MapMenu)).GetComponent<MapMenu>();
        menu.TutorialMenu = Ui("Tutorial", menu.transform, 960, 540, 1200, 700, "Tutorial");
        Label("Text", menu.TutorialMenu.transform, 0, 0, "Granny walks by herself. Drag items from the bar to help her reach the finish!");
        menu.H2Play = Ui("HowToPlay", menu.transform, 960, 540, 1200, 700, "HowToPlay");
        menu.OptionsMenu = Ui("Options", menu.transform, 960, 540, 800, 800, "Options");
        var options = menu.OptionsMenu.transform;
        Ui("Mute", options, 0, 250, 300, 100, "Mute", typeof(Toggle), typeof(MuteAudio));
        Button("Low", options, -250, 50, 200, 100, menu.LowQuality);
        Button("Medium", options, 0, 50, 200, 100, menu.MediumQuality);
        Button("High", options, 250, 50, 200, 100, menu.HighQuality);
        Button("Quit", options, 0, -200, 300, 100, menu.QuitGame);
        menu.Unlocks = Ui("Unlocks", menu.transform, 960, 540, 1000, 600, "Notice");
        menu.UnlockText = Label("UnlockText", menu.Unlocks.transform, 0, 200).gameObject;
        menu.UnlockImage = Ui("UnlockImage", menu.Unlocks.transform, 0, 0, 300, 300, "Unlock");
        menu.TapScreen1 = Hidden(Button("TapScreen1", menu.Unlocks.transform, 0, 0, 1920, 1080, () => menu.Unlocks.SetActive(false)));
        menu.TapScreen2 = Hidden(Button("TapScreen2", menu.Unlocks.transform, 0, 0, 1920, 1080, () => menu.Unlocks.SetActive(false)));
        menu.SpriteArray = new[] { new Sprite("Trampoline"), new Sprite("Pickups") };
        blur.gameObjects.AddRange(new[] { menu.TutorialMenu, menu.OptionsMenu, menu.Unlocks });
        Button("Menu", canvas, 1840, 1000, 120, 120, menu.Menu);
    }

    /// <summary>A world object with a sprite and a box collider of w x h units, centred on x y.</summary>
    static GameObject Box(string name, Transform parent, float x, float y, float w, float h, string layer, params Type[] components)
    {
        var go = Make(name, parent, x, y, components.Prepend(typeof(BoxCollider2D)).Prepend(typeof(SpriteRenderer)).ToArray());
        go.layer = LayerMask.NameToLayer(layer);
        go.GetComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    static T Item<T>(string name, float x, float y, float w, float h, string layer = "Default") where T : InventoryItemBase
    {
        var item = Box(name, null, x, y, w, h, layer, typeof(Rigidbody2D), typeof(T)).GetComponent<T>();
        item.tag = "Item";
        item._Image = new Sprite(name);
        return item;
    }

    static int Mask(params string[] layers) => layers.Sum(l => 1 << LayerMask.NameToLayer(l));

    public static void Level(int id)
    {
        var data = new GameObject("LevelData", typeof(LevelData)).GetComponent<LevelData>();
        data.levelId = id;
        data.ThreeStarTime = 10;
        data.TwoStarTime = 20;

        var canvas = Ui("Canvas", null, 0, 0, 0, 0, null, typeof(LevelManager), typeof(LoadLevel)).transform;
        var manager = canvas.GetComponent<LevelManager>();
        var load = canvas.GetComponent<LoadLevel>();
        var hud = Ui("HUD", canvas, 0, 0, 0, 0, null, typeof(HUD)).GetComponent<HUD>();
        hud.HUDPanel = Ui("HUDPanel", hud.transform, 0, 0);
        Button("Pause", hud.HUDPanel.transform, 1840, 1000, 120, 120, manager.PauseGame);
        var run = Button("Run", hud.HUDPanel.transform, 1840, 860, 120, 120).AddComponent<RunButton>();
        var slots = Ui("InventoryPanel", hud.transform, 0, 0).transform;
        for (int slot = 1; slot <= 8; slot++)
        {
            var frame = Ui("Slot" + slot, slots, 560 + (slot - 1) * 115, 80, 100, 100, "Slot").transform;
            Hidden(Ui("Image", frame, 0, 0, 90, 90, "Empty"));
            Ui("DragHandler", frame, 0, 0, 100, 100, "", typeof(ItemDragHandler));
        }
        Hidden(Ui("BlurArea", Ui("Blur", canvas, 0, 0, 0, 0, null, typeof(Blur)).transform, 960, 540, 1920, 1080, "Blur"));
        var explanation = Ui("Panel_LevelExplanation", canvas, 960, 540, 0, 0, null, typeof(Panel_LevelExlanation)).transform;
        var typewriter = Hidden(Label("Text", explanation, 0, 100).gameObject).AddComponent<Typewriter>();
        typewriter.fullText = "Level " + id + ": help granny reach the finish!";
        typewriter.delay = 0.04f;
        Hidden(Button("Start", explanation, 0, -200, 300, 100, manager.StartGame));
        var pause = Ui("Panel_Pause", canvas, 960, 540, 0, 0, null, typeof(Panel_Pause)).transform;
        Hidden(Button("Resume", pause, 0, 100, 300, 100, manager.ResumeGame));
        Hidden(Button("Map", pause, 0, -100, 300, 100, () => load.LoadScene("Map")));
        var finished = Ui("Panel_Finished", canvas, 960, 540, 0, 0, null, typeof(Panel_Finished)).transform;
        var marbles = Hidden(Ui("Marbles", finished, 0, 250, 0, 0, null, typeof(Marbles))).transform;
        for (int marble = 1; marble <= 3; marble++) Hidden(Ui("Marble" + marble, marbles, (marble - 2) * 120, 0, 100, 100, "Marble"));
        Hidden(Label("CurrentTime", finished, 0, 100).gameObject).AddComponent<CurrentTimeText>();
        Hidden(Label("BestTime", finished, 0, 0).gameObject).AddComponent<BestTimeText>();
        Hidden(Button("Map", finished, -200, -200, 300, 100, () => load.LoadScene("Map")));
        Hidden(Button("Next", finished, 200, -200, 300, 100, load.NextLevel));
        var gameOver = Ui("Panel_GameOver", canvas, 960, 540, 0, 0, null, typeof(Panel_GameOver)).transform;
        Hidden(Button("Retry", gameOver, -200, 0, 300, 100, () => { load.ReloadScene(); manager.RetryLevel(); }));
        Hidden(Button("Map", gameOver, 200, 0, 300, 100, () => load.LoadScene("Map")));

        // The level, left to right; the ground's top is at y 0.
        var granny = Box("Granny", null, 2, 0.6f, 0.8f, 1.2f, "Player", typeof(Rigidbody2D), typeof(Animator), typeof(Granny)).GetComponent<Granny>();
        granny.tag = "Player";
        granny.groundCheck = Make("GroundCheck", granny.transform, 0, -0.6f).transform;
        granny.ceilingCheck = Make("CeilingCheck", granny.transform, 0, 0.6f).transform;
        granny.groundCheckRadius = 0.03f;
        granny.whatIsGround = Mask("Ground");
        Box("JumpCheck", granny.transform, 1f, -0.25f, 0.3f, 0.5f, "Player", typeof(GrannyJumpCheck)).GetComponent<BoxCollider2D>().isTrigger = true;
        Box("ObstacleCheck", granny.transform, 1.3f, 0.3f, 0.3f, 0.4f, "Player", typeof(GrannyObstacleCheck)).GetComponent<BoxCollider2D>().isTrigger = true;
        run.granny = granny;

        var camera = Make("Main Camera", null, 10.53f, 0.6f, typeof(Camera), typeof(CinemachineVirtualCamera), typeof(CameraLogic), typeof(BackgroundParallax));
        camera.tag = "MainCamera";
        camera.GetComponent<Camera>().orthographicSize = 8;
        camera.GetComponent<CinemachineVirtualCamera>().Follow = granny.transform;
        camera.GetComponent<CameraLogic>().granny = granny;
        var parallax = camera.GetComponent<BackgroundParallax>();
        parallax.backgrounds = new[] { Make("Hills", null, -4, 2, typeof(SpriteRenderer)).transform, Make("Trees", null, -2, 1, typeof(SpriteRenderer)).transform };
        parallax.smoothing = 2;
        Make("Cloud", null, 0, 7, typeof(SpriteRenderer), typeof(Cloud));
        var water = Make("Water", null, -1.5f, -3, typeof(SpriteRenderer), typeof(WaterBob)).GetComponent<WaterBob>();
        water.bobAmount = new Vector3(0, 0.2f, 0);
        water.bobSpeed = new Vector3(0, 2, 0);
        Make("Sun", null, -6, 7, typeof(SpriteRenderer), typeof(RotateSprite));
        var platform = Make("Platform", null, 6, 5, typeof(SpriteRenderer), typeof(ObjectMove)).GetComponent<ObjectMove>();
        platform.amountToMove = 3;
        platform.speed = 1;

        var inventory = new GameObject("Inventory", typeof(Inventory)).GetComponent<Inventory>();
        inventory.inventoryItems = new GameObject[] { Item<Plank>("Plank", 0, -50, 4, 0.2f, "Ground").gameObject, Item<Stairs>("Stairs", 5, -50, 4, 0.5f, "Ground").gameObject,
            Item<Clown>("Clown", 10, -50, 0.6f, 1.5f).gameObject, Item<Trampoline>("Trampoline", 15, -50, 2, 0.06f).gameObject, null, null, null, null };
        hud.Inventory = inventory;

        Box("WallLeft", null, -10.5f, 13, 1, 30, "Ground");
        Box("GroundLeft", null, -6.5f, -2.5f, 7, 5, "Ground");
        Box("PitBottom", null, -1.5f, -4.5f, 3, 1, "Ground");
        Box("Spikes", null, -1.5f, -3.8f, 3, 0.4f, "Ground", typeof(Hazard)).GetComponent<BoxCollider2D>().isTrigger = true;
        Box("GroundRight", null, 7, -2.5f, 14, 5, "Ground");
        Box("WallRight", null, 14.5f, 13, 1, 30, "Ground");

        var dog = Box("Dog", null, -7, 0.3f, 1, 0.6f, "EnemyAI", typeof(Rigidbody2D), typeof(Animator), typeof(DogMovement)).GetComponent<DogMovement>();
        dog.tag = "Dog";
        dog.obstacleCheck = Make("ObstacleCheck", dog.transform, 0.6f, 0).transform;
        dog.groundCheck = Make("GroundCheck", dog.transform, 0.6f, -0.2f).transform;
        dog.whatIsGround = Mask("Ground");
        dog.whatIsPlayer = Mask("Player");
        dog.whatIsItem = Mask("EnemyItem");
        dog.distanceToPatrolWhenAttackMode = 3;

        var key = Item<Keys>("Key", 4.5f, 0.2f, 0.4f, 0.4f, "ItemKeys");
        key.inventory = inventory;
        key.layerMask = ~Mask("Default");
        Item<EnemyItem>("Bone", 6, 0.2f, 0.4f, 0.4f, "EnemyItem").inventory = inventory;
        Box("Door", null, 8.5f, 1.5f, 0.4f, 3, "Default", typeof(Door));
        Box("Finish", null, 12, 0.25f, 4, 0.5f, "Default", typeof(Finish)).GetComponent<BoxCollider2D>().isTrigger = true;
    }
}
