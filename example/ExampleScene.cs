// The host's scene: what a game sets up in the Unity editor around the graphics menu.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public static class ExampleScene
{
    /// <summary>
    /// Paired by index with LevelNames: Level gives an option Levels as its values and a copy of
    /// LevelNames as its UserValues, so both arrays must keep the same six entries in the same
    /// order.
    /// </summary>
    static string[] Levels = { "Ultra", "VeryHigh", "High", "Medium", "Low", "VeryLow" };
    static string[] LevelNames = { "Ultra", "Very High", "High", "Medium", "Low", "Very Low" };

    public static GraphicsPipeLineFrontend Build()
    {
        // The host sets a 1920x1080 monitor. Its three resolutions are listed in the same order as
        // the FakeResolution option's values. The two displays give indices 0 and 1, the values
        // the Monitor option offers.
        Screen.width = 1920;
        Screen.height = 1080;
        Screen.resolutions = new[] { Size(1280, 720), Size(1600, 900), Size(1920, 1080) };
        Display.displays = new[] { new Display(), new Display() };

        GameObject MainCamera = new GameObject("Main Camera");
        // The tag makes Camera.main return this camera; the Second Camera keeps the default tag
        // Untagged, so it is never returned as main.
        MainCamera.tag = "MainCamera";
        MainCamera.AddComponent<Camera>();
        MainCamera.AddComponent<PostProcessLayer>();
        new GameObject("Second Camera").AddComponent<Camera>();
        Light Sun = new GameObject("Directional Light").AddComponent<Light>();
        // A Light's type defaults to Point, so only the sun needs its type set.
        Sun.type = LightType.Directional;
        Sun.shadows = LightShadows.Hard;
        new GameObject("Point Light").AddComponent<Light>().shadows = LightShadows.Soft;
        new GameObject("Terrain").AddComponent<Terrain>();
        new GameObject("Reflection Probe 1").AddComponent<ReflectionProbe>();
        new GameObject("Reflection Probe 2").AddComponent<ReflectionProbe>();
        new GameObject("Light Probe Group").AddComponent<LightProbeGroup>();

        // The volume comes with a profile. AddSettings appends one entry per effect, each starting
        // with enabled.value true, and Bloom's dirtIntensity is set to 1.
        PostProcessProfile Profile = new GameObject("Post-process Volume").AddComponent<PostProcessVolume>().profile;
        Profile.AddSettings<Bloom>().dirtIntensity.value = 1;
        Profile.AddSettings<AmbientOcclusion>();
        Profile.AddSettings<ColorGrading>();
        Profile.AddSettings<DepthOfField>();
        Profile.AddSettings<ScreenSpaceReflections>();
        Profile.AddSettings<MotionBlur>();
        Profile.AddSettings<ChromaticAberration>();
        Profile.AddSettings<Vignette>();
        Profile.AddSettings<Grain>();

        GameObject Ground = new GameObject("Ground");
        // Two shared materials on the Ground's renderer, Grass then Rock. GraphicsMaterial's
        // UpdateLogic finds this renderer with GetComponent, since both sit on the same
        // GameObject.
        Ground.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material { name = "Grass" }, new Material { name = "Rock" } };
        Ground.AddComponent<GraphicsMaterial>();

        GraphicsPipeLineBackend Backend = new GameObject("Graphics Backend").AddComponent<GraphicsPipeLineBackend>();
        // The realtime probe sits on its own GameObject and starts disabled; FindObjectsOfType
        // still returns disabled components, so a search for ReflectionProbe finds it beside the
        // two scene probes.
        Backend.RealtimeProbe = new GameObject("Realtime Probe").AddComponent<ReflectionProbe>();
        Backend.RealtimeProbe.enabled = false;

        GraphicsPipeLineFrontend Menu = new GameObject("Menu").AddComponent<GraphicsPipeLineFrontend>();
        Menu.RestartMenu = Child(Menu.gameObject, "Restart Menu");
        Menu.RestartTrue = Child(Menu.RestartMenu, "Yes").AddComponent<Button>();
        Menu.RestartFalse = Child(Menu.RestartMenu, "No").AddComponent<Button>();
        // Deactivated after its buttons are added; since activeInHierarchy follows the parent, Yes
        // and No are inactive too, and FindObjectsOfType skips them until RestartMenu is set
        // active.
        Menu.RestartMenu.SetActive(false);

        // Add takes the name, the type, the label text, the default and then the values; this
        // default matches the 1920x1080 screen size set above.
        Add(Menu, "FakeResolution", MenuInput.IsType.IsDynamic, "Resolution", "1920x1080", "1280x720", "1600x900", "1920x1080");
        // The values are FullScreenMode names; UserValues gives three texts, one per value, in the
        // same order.
        Add(Menu, "ScreenMode", MenuInput.IsType.IsDynamic, "Screen mode", "Windowed", "ExclusiveFullScreen", "MaximizedWindow", "Windowed")
            .UserValues = new List<string> { "Exclusive FullScreen", "Fullscreen Window", "Windowed" };
        Add(Menu, "Monitor", MenuInput.IsType.IsDynamic, "Monitor", "0", "0", "1");
        // The values are GraphicsDeviceType names, and the default OpenGLCore is also what
        // SystemInfo.graphicsDeviceType reports here.
        Add(Menu, "API", MenuInput.IsType.IsDynamic, "Graphics API", "OpenGLCore", "Direct3D12", "Vulkan", "Direct3D11", "OpenGLCore").RequiresRestart = true;

        MenuInput RenderMode = Add(Menu, "CameraRenderMode", MenuInput.IsType.IsDropDown, "Rendering path", "Deffered", "Deffered", "Forward", "VertexLit");
        RenderMode.RequiresRestart = true;
        RenderMode.IsAvancedMenu = true;
        Add(Menu, "vertical Sync", MenuInput.IsType.IsDropDown, "Vertical sync", "On", "On", "Half", "Off");
        Add(Menu, "antialiasingMode", MenuInput.IsType.IsDropDown, "Anti-aliasing", "SMAA", "FXAA", "SMAA", "OFF");

        Level(Menu, "MasterQuality", "Master quality");
        Level(Menu, "ShadowQuality", "Shadow quality");
        Level(Menu, "ShadowDistance", "Shadow distance");
        Level(Menu, "TextureQuality", "Texture quality");
        Level(Menu, "TerrainQuality", "Terrain quality");
        Level(Menu, "Reflections", "Reflections");
        Level(Menu, "ScreenSpaceReflections", "Screen space reflections").IsAvancedMenu = true;
        Level(Menu, "ContactShadows", "Contact shadows").IsAvancedMenu = true;
        Add(Menu, "GrassDensity", MenuInput.IsType.IsDropDown, "Grass density", "Medium", "Low", "Medium", "High");
        // It has five values rather than the six quality levels, so its UserValues are written out
        // to match these five in order.
        MenuInput Brightness = Add(Menu, "ColorGradingIntensity", MenuInput.IsType.IsDropDown, "Brightness", "Medium", "VeryBright", "Bright", "Medium", "Low", "VeryLow");
        Brightness.UserValues = new List<string> { "Very Bright", "Bright", "Medium", "Low", "Very Low" };
        MenuInput Memory = Add(Menu, "MemoryAllocation", MenuInput.IsType.IsDropDown, "Texture memory (MB)", "0", "0", "512", "1024", "2048", "4098", "8196");
        // Only the first entry of UserValues is replaced, the one at the position of the value 0.
        Memory.UserValues[0] = "Automatic";
        Memory.ParseController = MenuInput.ItemParse.ControlFloat10;
        Memory.IsAvancedMenu = true;

        Add(Menu, "RealtimeReflections", MenuInput.IsType.IsToggle, "Realtime reflections", "false").IsAvancedMenu = true;
        Add(Menu, "AdvancedGrass", MenuInput.IsType.IsToggle, "Advanced grass", "true");
        Add(Menu, "PlayerLights", MenuInput.IsType.IsToggle, "Soft shadows of player lights", "true");
        Add(Menu, "bloomLayer", MenuInput.IsType.IsToggle, "Bloom", "true");
        Add(Menu, "BloomDirt", MenuInput.IsType.IsToggle, "Lens dirt", "true");
        Add(Menu, "colorGradingLayer", MenuInput.IsType.IsToggle, "Color grading", "true");
        Add(Menu, "DepthOfFieldLayer", MenuInput.IsType.IsToggle, "Depth of field", "true");
        // Add passes Default == "true" as its bool argument, so an empty default gives false
        // there, the same as "false".
        MenuInput MotionBlur = Add(Menu, "MotionBlurLayer", MenuInput.IsType.IsToggle, "Motion blur", "");
        // Application.platform returns LinuxPlayer here, so this entry, which covers every
        // graphics vendor, matches the platform this host reports.
        MotionBlur.PlatFormDefaultToggles.Add(new MenuInput.PlatFormDefaultToggle { Platform = RuntimePlatform.LinuxPlayer, GraphicsVendor = MenuInput.GraphicsVendor.ALL, Toggle = false });
        Add(Menu, "ChromaticAberrationLayer", MenuInput.IsType.IsToggle, "Chromatic aberration", "false");
        Add(Menu, "VignetteLayer", MenuInput.IsType.IsToggle, "Vignette", "true");
        Add(Menu, "GrainLayer", MenuInput.IsType.IsToggle, "Film grain", "false");
        return Menu;
    }

    static Resolution Size(int Width, int Height)
    {
        // Every resolution gets a refresh rate of 60.
        return new Resolution { width = Width, height = Height, refreshRate = 60 };
    }

    static GameObject Child(GameObject Parent, string Name)
    {
        GameObject Item = new GameObject(Name);
        // SetParent records the parent, which activeInHierarchy follows, and adds the child to the
        // parent's Children, which GetComponentInChildren walks.
        Item.transform.SetParent(Parent.transform);
        return Item;
    }

    static MenuInput Level(GraphicsPipeLineFrontend Menu, string Name, string Description)
    {
        // Every level option defaults to High and takes Levels as its values; the new list of
        // LevelNames gives each option its own UserValues, so editing one option's list leaves the
        // others alone.
        MenuInput Option = Add(Menu, Name, MenuInput.IsType.IsDropDown, Description, "High", Levels);
        Option.UserValues = new List<string>(LevelNames);
        Option.MasterQualityDefault = MenuInput.MQD.values0_5;
        return Option;
    }

    // An option as the inspector holds it, with its control and the control's label: a dropdown's
    // label is its TextDescription, a toggle finds its own among its children.
    static MenuInput Add(GraphicsPipeLineFrontend Menu, string Name, MenuInput.IsType Type, string Description, string Default, params string[] Values)
    {
        GameObject Control = Child(Menu.gameObject, Name);
        TMP_Dropdown Dropdown = null;
        // The Label child is made for every type; for a toggle the reference is then dropped, but
        // the child GameObject stays under the control.
        TextMeshProUGUI Label = Child(Control, "Label").AddComponent<TextMeshProUGUI>();
        Toggle Tmp = null;
        if (Type == MenuInput.IsType.IsToggle)
        {
            Tmp = Control.AddComponent<Toggle>();
            Label = null;
        }
        else
        {
            Dropdown = Control.AddComponent<TMP_Dropdown>();
        }
        // Dropdown is null for a toggle and Tmp is null for a dropdown. Values is copied into two
        // separate lists, and the bool argument is true only when Default is exactly "true".
        MenuInput Option = new MenuInput(Name, Type, Dropdown, Label, Default, Tmp, new List<string>(Values), new List<string>(Values), Description,
            new List<MenuInput.PlatFormDefaultToggle>(), new List<MenuInput.PlatFormDefaultDropDown>(), "", MenuInput.MQD.Disabled, false, Default == "true", "");
        Menu.Options.Add(Option);
        return Option;
    }
}
