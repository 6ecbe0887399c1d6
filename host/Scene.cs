// The start's scene loader, doing Unity's part: it builds a scene as Unity loads one whose art and
// layout are blank, with the scene's own values and data, then wakes and starts it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using ExitGames.Client.Photon.Chat;
using Spine;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Load builds one play session. The constructor clears the old session, a builder method adds the
/// top-level objects through Add, and Fill wires the serialized fields, making placeholder children
/// as it goes. Play then wakes and starts everything and runs the first frame. Any fields a builder
/// sets by hand before Fill are kept, because Fill only fills slots that are still empty.
/// </summary>
public class Scene
{
    /// <summary>
    /// IsEngine matches these exact namespace strings, so a nested namespace such as TMPro.Examples
    /// does not count as engine. Make builds placeholders for types in these namespaces.
    /// </summary>
    static readonly string[] engineNamespaces = { "UnityEngine", "UnityEngine.UI", "UnityEngine.EventSystems", "Spine", "Spine.Unity", "TMPro" };

    /// <summary>The project's per-object parts a scene holds under the object that uses them.</summary>
    static readonly Type[] partTypes =
    {
        typeof(MaterialMachine), typeof(InteriorObj), typeof(MakingClothCharacterMenu), typeof(SalesClothItem), typeof(CustomSlider),
        typeof(AllocateCharacterItem), typeof(CharacterSetting), typeof(CharacterSetting_Canvas), typeof(CharacterSetting_Boy),
        typeof(CharacterSetting_FatGirl), typeof(CharacterSetting_FatBoy)
    };

    /// <summary>The prefabs the scripts instantiate, by the field that holds them.</summary>
    static readonly Dictionary<string, Type[]> prefabs = new Dictionary<string, Type[]>
    {
        { "ClothManager.clothDesignMenuPrefab", new[] { typeof(ClothDesignMenu) } },
        { "ClothManager.inventoryClothItemPrefab", new[] { typeof(InventoryClothItem) } },
        { "MaterialManager.materialMenuPrefab", new[] { typeof(MaterialMenu) } },
        { "MaterialManager.characterPoolingItemPrefab", new[] { typeof(CharacterPoolingItem) } },
        { "WearingManager.characterMenuPrefab", new[] { typeof(WearingCharacterMenuItem) } },
        { "WearingManager.clothInventoryPrefab", new[] { typeof(WearingClothMenuItem) } },
        { "AnimationManager.animationClothmenuPrefab", new[] { typeof(AnimationClothMenuItem) } },
        { "ShopManager.clothMenuPrefab", new[] { typeof(ShopClothMenuItem) } },
        { "CharacterManager.allocateCharacterMenuPrefab", new[] { typeof(AllocateCharacterItem) } },
        { "ChatManager.textObject", new[] { typeof(TextTest) } },
        { "ChatTest.textObject", new[] { typeof(Text) } },
        { "VVClickEffect._clickEffectPrefab", new[] { typeof(ParticleSystem), typeof(VVClickEffectHide), typeof(VVUnpauseParticleSystem) } }
    };

    /// <summary>
    /// Holds the top-level components in Add order. Get, the once map and Play's start order read
    /// this list. Children that Make creates are never added to it.
    /// </summary>
    public readonly List<Component> objects = new List<Component>();
    /// <summary>
    /// Maps a component type to the only object of that type in objects, so Make can link a field
    /// to it. A type added more than once is left out and gets placeholders instead. Fill rebuilds
    /// this map on every call.
    /// </summary>
    Dictionary<Type, Component> once = new Dictionary<Type, Component>();

    /// <summary>A new play session: the engine, the chat server and the scripts' static fields
    /// start empty, and Random from the seed.</summary>
    Scene(int seed)
    {
        Player.Reset();
        ChatClient.ResetServer();
        ChatSettings.Instance = new ChatSettings();
        Random.InitState(seed);
        // Sets every static field of every MonoBehaviour type in the scripts' assembly back to its
        // type's default, except const and readonly ones. For example, CharacterInfo.characterInfo
        // is null again until the new instance's Awake sets it.
        foreach (var type in typeof(SaveLoad).Assembly.GetTypes())
            if (typeof(MonoBehaviour).IsAssignableFrom(type))
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        // Play clears this flag before it activates any behaviour.
        Player.loading = true;
    }

    /// <summary>
    /// The seed only feeds Random.InitState. An unknown name throws before Fill or Play run.
    /// </summary>
    public static Scene Load(string name, int seed)
    {
        var scene = new Scene(seed);
        switch (name)
        {
            case "Game": scene.BuildGame(); break;
            case "VVClickEffectDemo": scene.BuildClickEffectDemo(); break;
            case "Benchmark03": scene.Add<TMPro.Examples.Benchmark03>(); break;
            case "ChatTest": scene.Add<ChatTest>(); break;
            case "ChatIdCheckerUI": scene.Add<ChatIdCheckerUI>(); break;
            default: throw new ArgumentException("no scene named " + name);
        }
        // Runs after the builder, so fields the builder has already set stay as they are.
        scene.Fill();
        // Only exact type matches in objects are started, in this order: Ads, ChatManager, Option,
        // SaveLoad.
        scene.Play(typeof(Ads), typeof(ChatManager), typeof(Option), typeof(SaveLoad));
        return scene;
    }

    /// <summary>
    /// Each call makes its own GameObject named after the type, so adding the same type twice gives
    /// two separate objects.
    /// </summary>
    public T Add<T>() where T : Component
    {
        var c = new GameObject(typeof(T).Name).AddComponent<T>();
        objects.Add(c);
        return c;
    }

    public T Get<T>() where T : Component
    {
        // Returns the earliest added match, counting subclasses too. It throws
        // InvalidOperationException when nothing matches.
        return (T)objects.First(c => c is T);
    }

    static bool IsEngine(Type t)
    {
        return engineNamespaces.Contains(t.Namespace);
    }

    /// <summary>Fills every unassigned serialized field of the scene's objects: a component the
    /// scene holds once is linked, the rest get blank placeholders named after the field.</summary>
    void Fill()
    {
        // For example, BuildGame adds ten SalesCustom objects, so SalesCustom is not in the map
        // and fields of that type get placeholders.
        once = objects.GroupBy(c => c.GetType()).Where(g => g.Count() == 1).ToDictionary(g => g.Key, g => g.First());
        // The owner is the object's own GameObject, so placeholders become children of the object
        // whose field asked for them.
        foreach (var c in objects.ToArray())
            Fill(c, c.gameObject, false);
        // This also dresses CharacterSetting_* components that Make created as children of other
        // objects.
        foreach (var setting in Player.behaviours.Where(b => b.GetType().Name.StartsWith("CharacterSetting")).ToArray())
            DressSkeleton(setting);
    }

    /// <summary>
    /// The key is the target's runtime type name plus the field name, for example
    /// "ClothManager.clothDesignMenuPrefab". Make matches this key against the prefabs table.
    /// </summary>
    void Fill(object target, GameObject owner, bool inPrefab)
    {
        foreach (var f in Player.SerializedFields(target.GetType()))
        {
            object value = f.GetValue(target);
            string key = target.GetType().Name + "." + f.Name;
            // An array keeps the length it already has, and only its empty slots are made. A
            // zero-length array gets nothing, which is why BuildGame sizes the achievement arrays
            // before calling Fill.
            if (value is Array array)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    // The pattern check also catches objects that UnityEngine.Object's own ==
                    // reports as null.
                    if (array.GetValue(i) == null || array.GetValue(i) is Object o && o == null)
                        array.SetValue(Make(array.GetType().GetElementType(), f.Name + "[" + i + "]", owner, key, inPrefab), i);
                    // Serializable-class elements are filled recursively, including any that were
                    // just created above.
                    if (IsSerializableClass(array.GetType().GetElementType()))
                        Fill(array.GetValue(i), owner, inPrefab);
                }
            }
            else if (typeof(Object).IsAssignableFrom(f.FieldType))
            {
                // The cast makes the null check use Object's equality instead of reference
                // equality.
                if ((Object)value == null)
                    f.SetValue(target, Make(f.FieldType, f.Name, owner, key, inPrefab));
            }
            else if (IsSerializableClass(f.FieldType))
            {
                // A missing serializable-class value is created, stored back, and then filled with
                // the same owner.
                if (value == null)
                    f.SetValue(target, value = Activator.CreateInstance(f.FieldType));
                Fill(value, owner, inPrefab);
            }
        }
    }

    static bool IsSerializableClass(Type t)
    {
        // The [Serializable] attribute must be declared on the type itself, because inherited
        // attributes are not checked.
        return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
    }

    /// <summary>
    /// The order of the checks decides the result. First comes a single scene component, except
    /// inside a prefab. Then a serializable class, then a GameObject, then an engine or part
    /// component as a new child, then a 1x1 texture, then an engine asset. Any other type gets
    /// null.
    /// </summary>
    object Make(Type type, string name, GameObject owner, string key, bool inPrefab)
    {
        // For example, CharacterManager.wearinManager is linked to the one WearingManager that
        // BuildGame added.
        if (!inPrefab && once.TryGetValue(type, out var single))
            return single;
        if (IsSerializableClass(type))
            return Activator.CreateInstance(type);
        if (type == typeof(GameObject))
            return prefabs.TryGetValue(key, out var types) ? Prefab(name, types) : Child(owner, name, !StartsClosed(name));
        if (typeof(Component).IsAssignableFrom(type) && (IsEngine(type) || partTypes.Contains(type)))
        {
            var child = Child(owner, name);
            // The skeleton component is added before the setting itself: SkeletonGraphic for the
            // Canvas variant, SkeletonAnimation for the others.
            if (type.Name.StartsWith("CharacterSetting"))
                child.AddComponent(type == typeof(CharacterSetting_Canvas) ? typeof(SkeletonGraphic) : typeof(SkeletonAnimation));
            var component = child.AddComponent(type);
            // Fills every component on the new child and its descendants, including inactive ones,
            // with the child as owner.
            foreach (var c in child.GetComponentsInChildren<Component>(true))
                Fill(c, child, inPrefab);
            return component;
        }
        if (type == typeof(Texture2D))
            return new Texture2D(1, 1) { name = name };
        // Engine non-component types with a parameterless constructor, such as Sprite, become
        // named assets whose own fields are filled as well.
        if (IsEngine(type) && !type.IsAbstract && !typeof(Component).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
        {
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            Fill(asset, owner, inPrefab);
            return asset;
        }
        return null;
    }

    static GameObject Child(GameObject owner, string name, bool active = true)
    {
        var child = new GameObject(name);
        // The new object is parented to the owner, so a parent's active state also governs its
        // placeholder children.
        child.transform.SetParentQuietly(owner.transform);
        child.SetActive(active);
        return child;
    }

    /// <summary>Popups, windows, the new-achievement icon and a menu's pages after the first start
    /// closed, as the scene has them; the scripts open them.</summary>
    static bool StartsClosed(string name)
    {
        // The match is case-insensitive. For example, "MenuList[0]" stays open, while
        // "MenuList[1]" and "MenuList[10]" start closed because the first digit after the bracket
        // is not 0.
        return Regex.IsMatch(name, @"popup|window|newIcon|MenuList\[[1-9]", RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// The prefab is a root object outside objects. With inPrefab true, none of its fields link to
    /// scene singletons.
    /// </summary>
    GameObject Prefab(string name, Type[] types)
    {
        // Player.buildingPrefab stays set only for the duration of the prefab's construction.
        Player.buildingPrefab = true;
        var prefab = new GameObject(name);
        foreach (var type in types)
            Fill(prefab.AddComponent(type), prefab, true);
        // Disables every VVUnpauseParticleSystem in the prefab, including those on inactive
        // children.
        foreach (var unpause in prefab.GetComponentsInChildren<VVUnpauseParticleSystem>(true))
            unpause.enabled = false;
        Player.buildingPrefab = false;
        return prefab;
    }

    /// <summary>A blank skeleton for a CharacterSetting_*: each part's slot and attachment key
    /// take the part's name, and the template skin "base" holds one attachment a part.</summary>
    static void DressSkeleton(Component setting)
    {
        var data = setting.GetComponent<SkeletonRenderer>().skeletonDataAsset.data;
        // Fill runs twice for the game scene, and this check makes a skeleton data that already
        // has "base" be dressed only once.
        if (data.FindSkin("base") != null)
            return;
        var template = new Skin("base");
        data.skins.Add(template);
        // Uses only public string fields, including inherited ones.
        var fields = setting.GetType().GetFields().Where(f => f.FieldType == typeof(string)).ToArray();
        foreach (var f in fields.Where(f => f.Name.EndsWith("Slot")))
        {
            // For example, a field named hairSlot becomes "hair", and "hair" is appended to the
            // slots.
            f.SetValue(setting, f.Name.Substring(0, f.Name.Length - 4));
            data.slots.Add((string)f.GetValue(setting));
        }
        foreach (var f in fields.Where(f => f.Name.EndsWith("Key")))
        {
            string part = f.Name.Substring(0, f.Name.Length - 3);
            f.SetValue(setting, part);
            // A Key field finds its slot by name, so the slots must be added first; IndexOf gives
            // -1 when no slot has that name.
            template.SetAttachment(data.slots.IndexOf(part), part, new Attachment(part));
        }
        foreach (var f in fields.Where(f => f.Name.EndsWith("AnimationName")))
            f.SetValue(setting, f.Name.Substring(0, f.Name.Length - 13));
    }

    /// <summary>Awake and OnEnable for all, Start for the given scripts in that order (the others
    /// start before the first frame), then the first frame.</summary>
    void Play(params Type[] startOrder)
    {
        // Behaviours that are inactive in the hierarchy, such as closed popups, are not activated
        // here. The snapshot keeps behaviours created during activation out of this loop.
        Player.loading = false;
        foreach (var b in Player.behaviours.ToArray())
            if (b.gameObject.activeInHierarchy)
                Player.Activate(b);
        foreach (var type in startOrder)
            foreach (var b in objects.OfType<MonoBehaviour>().Where(o => o.GetType() == type))
                Player.RunStart(b);
        // The first frame takes the same 0.02-second step that taps and waits use.
        Player.Frame(Taps.FrameTime);
    }

    /// <summary>The data shipped in src/Data: one JSON object an item, keys named as its fields.</summary>
    static T[] Data<T>(string file) where T : new()
    {
        var items = new List<T>();
        using (var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file))))
            foreach (var element in doc.RootElement.EnumerateArray())
            {
                var item = new T();
                foreach (var p in element.EnumerateObject())
                {
                    // Every key must name a public instance field of T.
                    var f = typeof(T).GetField(p.Name);
                    // Each value is deserialized from its raw JSON into the field's declared type.
                    f.SetValue(item, JsonSerializer.Deserialize(p.Value.GetRawText(), f.FieldType));
                }
                items.Add(item);
            }
        return items.ToArray();
    }

    static T Blank<T>(Action<T> sizes = null) where T : Object, new()
    {
        var asset = new T();
        // sizes runs first, so any Sprite arrays it allocates are filled with blank sprites below.
        sizes?.Invoke(asset);
        foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(Sprite)))
            f.SetValue(asset, new Sprite());
        // For example, a Hair given front_hair = new Sprite[11] ends up with 11 distinct blank
        // sprites.
        foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(Sprite[])))
            foreach (var i in Enumerable.Range(0, ((Sprite[])f.GetValue(asset)).Length))
                ((Sprite[])f.GetValue(asset))[i] = new Sprite();
        return asset;
    }

    static T[] Blanks<T>(int count, Action<T> sizes = null) where T : Object, new()
    {
        // Makes count separate assets and applies sizes to each one.
        return Enumerable.Range(0, count).Select(i => Blank(sizes)).ToArray();
    }

    /// <summary>
    /// Each manager is added once, so the once map links every manager field to its single
    /// instance. csConsole starts with debug_check on.
    /// </summary>
    void BuildGame()
    {
        var saveLoad = Add<SaveLoad>();
        Add<Main>();
        Add<GameManager>();
        Add<Calculator>();
        Add<InputClothData>();
        var clothManager = Add<ClothManager>();
        var characterManager = Add<CharacterManager>();
        var wearingManager = Add<WearingManager>();
        var materialManager = Add<MaterialManager>();
        var salesManager = Add<SalesManager>();
        var shopManager = Add<ShopManager>();
        var achievement = Add<Achievement>();
        var chatManager = Add<ChatManager>();
        var animationManager = Add<AnimationManager>();
        Add<Ads>();
        var option = Add<Option>();
        Add<csConsole>().debug_check = true;
        Add<VVClickEffect>();
        Add<SortTest>();

        // The art tables: blank sprites, each table as long as the indexes its callers give.
        var art = Add<global::CharacterInfo>();
        // Girls get 16 hair styles, each with 11 front and 11 back sprites. Boy hair has no back
        // sprites.
        art.hair = Blanks<Hair>(16, h => { h.front_hair = new Sprite[11]; h.back_hair = new Sprite[11]; });
        art.eyes = Blanks<Eyes>(14, e => e.color = new Sprite[11]);
        art.mouth = Blanks<Sprite>(5);
        art.clothes_top = Blanks<Clothes_Top>(25);
        art.clothes_pants = Blanks<Clothes_Pants>(24);
        art.clothes_shoes = Blanks<Clothes_Shoes>(12);
        art.boyHair = Blanks<Hair>(10, h => { h.front_hair = new Sprite[11]; h.back_hair = new Sprite[0]; });
        art.boyEyes = Blank<Eyes>(e => e.color = new Sprite[5]);
        art.boysMouth = Blanks<Sprite>(5);
        art.boyClothes_top = Blanks<Clothes_Top>(5);
        art.boyClothes_pants = Blanks<Clothes_Pants>(5);
        art.boyClothes_shoes = Blanks<Clothes_Shoes>(5);
        art.fatGirlClothes_top = Blanks<Clothes_Top>(5);
        art.fatGirlClothes_pants = Blanks<Clothes_Pants>(5);
        art.fatBoyClothes_top = Blanks<Clothes_Top>(5);
        art.fatBoyClothes_pants = Blanks<Clothes_Pants>(5);

        // These replace the arrays from the field initializers, so each table's length comes from
        // its JSON file.
        clothManager.clothItemInfo = Data<ClothItemInfo>("clothItemInfo.json");
        characterManager.characterInfo = Data<CharacterInfoItem>("characterInfo.json");
        materialManager.materialItemInfo = Data<MaterialItemInfo>("materialItemInfo.json");
        for (int i = 0; i < 10; i++)
            salesManager.salesCustomList.Add(Add<SalesCustom>());

        achievement.repeatAchievement = new[]
        {
            new Achievement_Info { achievementGoal = new[] { 60, 600, 3600 }, achievementReward = new[] { 1, 5, 10 } },
            new Achievement_Info { achievementGoal = new[] { 10 }, achievementReward = new[] { 5 } },
            new Achievement_Info { achievementGoal = new[] { 1, 5, 10 }, achievementReward = new[] { 5, 10, 20 } }
        };
        achievement.commonAchievement = new[] { new Achievement_Info { achievementGoal = new[] { 1, 10 }, achievementReward = new[] { 10, 50 } } };
        // Each per-achievement array matches its data length, so Fill makes one text, slider and
        // button for each slot. For example, three repeat achievements give repeatCountText[0]
        // through repeatCountText[2].
        int repeats = achievement.repeatAchievement.Length, commons = achievement.commonAchievement.Length;
        achievement.repeatAchievementLevel = new int[repeats];
        achievement.repeatAchievementCount = new int[repeats];
        achievement.repeatCountText = new Text[repeats];
        achievement.repeatLevelText = new Text[repeats];
        achievement.repeatRewardText = new Text[repeats];
        achievement.repeatSlider = new Slider[repeats];
        achievement.repeatRewardButton = new Button[repeats];
        achievement.commonAchievementLevel = new int[commons];
        achievement.commonAchievementCount = new int[commons];
        achievement.commonCountText = new Text[commons];
        achievement.commonLevelText = new Text[commons];
        achievement.commonRewardText = new Text[commons];
        achievement.commonSlider = new Slider[commons];
        achievement.commonRewardButton = new Button[commons];

        chatManager.channelsToJoinOnConnect = new[] { "ch.1", "ch.2", "ch.3" };
        chatManager.textColor = new[] { new Color(1, 1, 1), new Color(0.5f, 0.8f, 1), new Color(1, 0.8f, 0.3f), new Color(1, 0.5f, 0.5f), new Color(0.7f, 1, 0.7f), new Color(1, 1, 0) };
        // ChatSettings.Instance was replaced in the constructor, so this sets the AppId for the
        // fresh session.
        ChatSettings.Instance.AppId = "local";

        // Fill runs here so the fields used below already exist. The later Fill in Load only fills
        // slots that are still empty.
        Fill();
        foreach (var channel in chatManager.channelsToJoinOnConnect)
        {
            // channelsList is the GameObject that Fill made. Each channel gets a selector child
            // with a Text child that shows its name.
            var selector = Child(chatManager.channelsList, channel).AddComponent<ChannelSelector>();
            selector.Channel = channel;
            Child(selector.gameObject, "Text").AddComponent<Text>().text = channel;
        }
        for (int i = 0; i < materialManager.materialMachine.Length; i++)
        {
            // Each machine's index matches its array position, and every machine animation object
            // gets an Animator.
            materialManager.materialMachine[i].index = i;
            foreach (var look in materialManager.materialMachine[i].machineAniObjs)
                look.AddComponent<Animator>();
        }
        for (int i = 0; i < salesManager.interiorObj.Length; i++)
            salesManager.interiorObj[i].code = i;
        for (int i = 0; i < clothManager.makingClothCharacterArr.Length; i++)
            clothManager.makingClothCharacterArr[i].index = i;
        foreach (var queued in clothManager.salesClothQueue)
            queued.clothCode = -1;
        // Slots 0 to 3 hold the girl, boy, fat girl and fat boy setting objects, in that order.
        animationManager.characterSpineObj[0] = animationManager.girlSetting.gameObject;
        animationManager.characterSpineObj[1] = animationManager.boySetting.gameObject;
        animationManager.characterSpineObj[2] = animationManager.fatGirlSetting.gameObject;
        animationManager.characterSpineObj[3] = animationManager.fatBoySetting.gameObject;

        // The toggles as the scene starts: the machine view, and the first tab of each menu.
        materialManager.materialMenuToggle.isOn = true;
        clothManager.clothTypeToggle[0].isOn = true;
        wearingManager.wearingClothMenuToggle[0].isOn = true;
        saveLoad.upgradeMenuToggles[0].isOn = true;
        saveLoad.characterRankToggle[0].isOn = true;
        shopManager.shopMenuToggles[0].isOn = true;
        shopManager.characterRankToggles[0].isOn = true;
        option.soundToggle[0].isOn = true;
        option.chatToggle[0].isOn = true;
        ClickEffectHolder(Get<VVClickEffect>());
    }

    /// <summary>The click-effect holder's camera child, and the layer its effects draw on.</summary>
    static void ClickEffectHolder(VVClickEffect holder)
    {
        Child(holder.gameObject, "ClickEffectCamera").AddComponent<Camera>();
        // The layer is added only if it is missing, so repeated calls add it once.
        if (!LayerMask.layers.Contains(VVClickEffect.kClickEffectLayerName))
            LayerMask.layers.Add(VVClickEffect.kClickEffectLayerName);
    }

    void BuildClickEffectDemo()
    {
        var demo = Add<VVClickEffectDemo>();
        // The demo object carries its own camera, and the holder gets a second camera from
        // ClickEffectHolder.
        demo.gameObject.AddComponent<Camera>();
        demo.effectHolder = Add<VVClickEffect>();
        Add<VVRotateSelf>();
        // Makes two prefabs, "Sparkle" and "Ring", each with the same three components that the
        // click-effect prefab field uses.
        demo.prefabs = new[] { "Sparkle", "Ring" }.Select(n => Prefab(n, prefabs["VVClickEffect._clickEffectPrefab"])).ToArray();
        ClickEffectHolder(demo.effectHolder);
    }
}
