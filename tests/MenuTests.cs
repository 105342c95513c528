/*
 * Drives the example menu end to end with xUnit: each test rebuilds the scene through Play,
 * changes dropdowns or toggles as a player would, runs three frames, then checks the INI on disk,
 * QualitySettings, cameras, lights and post-processing. The constructor points Application's paths
 * at a fresh temporary folder and places a Game.exe script there that creates a file named
 * restarted, which is how a restart is detected. Saved builds a new IniFile on each call, so it
 * sees only what reached disk. Parallel runs are off because Application, Host, QualitySettings,
 * Screen and PlayerPrefs are static state shared by every test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene anew, with its settings and its game's program in a folder of its own.
public class MenuTests
{
    /// <summary>
    /// The six level names in entry order, so entry 3 is Medium, 4 is Low and 5 is VeryLow in the
    /// picks below.
    /// </summary>
    static string[] Levels = { "Ultra", "VeryHigh", "High", "Medium", "Low", "VeryLow" };
    /// <summary>
    /// xUnit makes a new instance for each test, so this initializer gives each test its own
    /// temporary folder.
    /// </summary>
    string Folder = Directory.CreateTempSubdirectory("menu").FullName;
    GraphicsPipeLineFrontend Menu;

    public MenuTests()
    {
        Application.persistentDataPath = Folder;
        // Game.exe lands in the parent of dataPath, and the restart test passes only if restarting
        // runs this script, which touches restarted beside itself.
        Application.dataPath = Path.Combine(Folder, "Game_Data");
        File.WriteAllText(Path.Combine(Folder, "Game.exe"), "#!/bin/sh\ntouch \"$(dirname \"$0\")/restarted\"\n");
        // The script needs the execute bit to run. File.SetUnixFileMode is not supported on
        // Windows, so these tests need a Unix-like system.
        File.SetUnixFileMode(Path.Combine(Folder, "Game.exe"), UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
    }

    void Play(Action<GraphicsPipeLineFrontend> Setup = null)
    {
        Host.Clear();
        Menu = ExampleScene.Build();
        // The field Menu is set before Setup runs, so setups may call Option, and their changes
        // are in place before the first frames load the options.
        Setup?.Invoke(Menu);
        Host.RunFrames(3);
    }

    MenuInput Option(string Name)
    {
        return Menu.Options.Find(Item => Item.Name == Name);
    }

    void Pick(string Name, int Entry)
    {
        Option(Name).Dropdown.value = Entry;
        Host.RunFrames(3);
    }

    void Click(string Name)
    {
        Option(Name).Tmp.isOn = !Option(Name).Tmp.isOn;
        Host.RunFrames(3);
    }

    string IniPath
    {
        get { return Path.Combine(Folder, "le_graphicsmanager.ini"); }
    }

    string Saved(string Name)
    {
        // A missing key gives null, which the API check uses to show that nothing was saved yet.
        return new IniFile("le_graphicsmanager").Get(Name, null);
    }

    static T Effect<T>() where T : PostProcessEffectSettings
    {
        UnityEngine.Object.FindObjectOfType<PostProcessVolume>().profile.TryGetSettings(out T Found);
        return Found;
    }

    [Fact]
    public void StartShowsTheSavedChoicesAndWritesEveryOptionBack()
    {
        // The file is written before Play so that the first load reads these values. Keys left
        // out, such as GrassDensity and MemoryAllocation, take their defaults.
        File.WriteAllText(IniPath, "ShadowQuality = Low\nbloomLayer = false\nMonitor = 1\n");
        Play();

        Assert.Equal(4, Option("ShadowQuality").Dropdown.value);
        Assert.Equal("Low", Option("ShadowQuality").Dropdown.captionText.text);
        Assert.False(Option("bloomLayer").Tmp.isOn);
        Assert.Equal(1, Option("Monitor").Dropdown.value);
        Assert.Equal("Medium", Option("GrassDensity").SelectedValue);
        Assert.Equal(new[] { "1280x720", "1600x900", "1920x1080" }, Option("FakeResolution").RealValues);
        Assert.Equal(Levels.Length, Option("TextureQuality").Dropdown.options.Count);
        Assert.Contains(";Shadow quality [ Ultra VeryHigh High Medium Low VeryLow]\nShadowQuality = Low\n", File.ReadAllText(IniPath));
        Assert.Contains(";Bloom [true false]\nbloomLayer = false\n", File.ReadAllText(IniPath));
        Assert.Equal("0", Option("MemoryAllocation").SelectedValue);
        Assert.Contains(";Texture memory (MB) [ 0 5120 10240 20480 40980 81960]\nMemoryAllocation = 0\n", File.ReadAllText(IniPath));
        Assert.False(Option("ContactShadows").Dropdown.gameObject.activeSelf);
        Assert.All(UnityEngine.Object.FindObjectsOfType<Camera>(), Cam => Assert.True(Cam.allowDynamicResolution));
        GraphicsPipeLineBackend Backend = UnityEngine.Object.FindObjectOfType<GraphicsPipeLineBackend>();
        Assert.Same(Camera.main, Backend.Cam);
        Assert.NotNull(Backend.LayerCam);
    }

    [Fact]
    public void PickingAnEntrySavesAndAppliesItAndMemoryIsStoredTimesTen()
    {
        Play();
        Pick("ShadowQuality", 3);
        Assert.Equal("Medium", Saved("ShadowQuality"));
        // Entry 3 is Medium, which sets medium shadow resolution, hard shadows only and four
        // cascades.
        Assert.Equal(ShadowResolution.Medium, QualitySettings.shadowResolution);
        Assert.Equal(ShadowQuality.HardOnly, QualitySettings.shadows);
        Assert.Equal(4, QualitySettings.shadowCascades);

        Pick("MemoryAllocation", 2);
        Assert.Equal("10240", Saved("MemoryAllocation"));
        // The INI holds ten times the applied budget: entry 2 saves 10240 while the budget becomes
        // 1024, and after reloading the option reads back 1024 at entry 2.
        Assert.Equal(1024, QualitySettings.streamingMipmapsMemoryBudget);

        Play();
        Assert.Equal("1024", Option("MemoryAllocation").SelectedValue);
        Assert.Equal(2, Option("MemoryAllocation").Dropdown.value);
        Assert.Equal(3, Option("ShadowQuality").Dropdown.value);
    }

    [Fact]
    public void MasterQualitySetsEveryLevelOptionAndTheGrass()
    {
        // A Linux default of Medium for ShadowDistance is added first, and the shadowDistance of
        // 30 below shows that master quality Low wins over it.
        Play(Built => Option("ShadowDistance").PlatFormDefaultDropDowns.Add(
            new MenuInput.PlatFormDefaultDropDown { Platform = RuntimePlatform.LinuxPlayer, GraphicsVendor = MenuInput.GraphicsVendor.ALL, DefaultValue = "Medium" }));
        Pick("MasterQuality", 4);

        foreach (MenuInput Item in Menu.Options)
        {
            if (Item.MasterQualityDefault == MenuInput.MQD.values0_5)
            {
                Assert.Equal("Low", Item.SelectedValue);
                Assert.Equal("Low", Saved(Item.Name));
            }
        }
        Assert.Equal("Low", Saved("GrassDensity"));
        Assert.Equal(8, QualitySettings.pixelLightCount);
        Assert.Equal(512, QualitySettings.particleRaycastBudget);
        Assert.Equal(30, QualitySettings.shadowDistance);
        Assert.False(Menu.RestartMenu.activeSelf);
    }

    [Fact]
    public void TogglingAnEffectFlipsSavesAndAppliesIt()
    {
        Play();
        Click("GrainLayer");
        Assert.True(Option("GrainLayer").Tmp.isOn);
        Assert.Equal("true", Saved("GrainLayer"));
        Assert.True(Effect<Grain>().enabled.value);
        Assert.NotNull(Effect<ScreenSpaceReflections>().preset);
        Click("GrainLayer");
        Assert.Equal("false", Saved("GrainLayer"));
        Assert.False(Effect<Grain>().enabled.value);

        Click("RealtimeReflections");
        Assert.True(QualitySettings.realtimeReflectionProbes);
        GraphicsPipeLineBackend Backend = UnityEngine.Object.FindObjectOfType<GraphicsPipeLineBackend>();
        // Only the backend's realtime probe is enabled; every other probe is off.
        Assert.All(UnityEngine.Object.FindObjectsOfType<ReflectionProbe>(), Probe => Assert.Equal(Probe == Backend.RealtimeProbe, Probe.enabled));

        Click("PlayerLights");
        Assert.All(UnityEngine.Object.FindObjectsOfType<Light>(), Lamp => Assert.Equal(LightShadows.Hard, Lamp.shadows));

        // Runs the example as a separate process in this folder and toggles GrainLayer through its
        // standard input, with a CR LF line end. Grain was saved as false just above, so reading
        // true proves the child saved to this folder's INI.
        ProcessStartInfo Start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Folder };
        Process Example = Process.Start(Start);
        Example.StandardInput.Write("toggle GrainLayer\r\n");
        // Closing input ends the example's read loop, and reading all output before WaitForExit
        // keeps the child from blocking on a full pipe.
        Example.StandardInput.Close();
        Example.StandardOutput.ReadToEnd();
        Example.WaitForExit();
        Assert.Equal("true", Saved("GrainLayer"));
    }

    [Fact]
    public void TerrainVeryLowGivesTheGroundTheReplacementMaterial()
    {
        Play();
        Pick("TerrainQuality", 5);
        MeshRenderer Ground = UnityEngine.Object.FindObjectOfType<GraphicsMaterial>().MeshRender;
        Assert.All(Ground.sharedMaterials, Material => Assert.Equal("ReplacementTerrain", Material.name));
        Assert.Equal(10, UnityEngine.Object.FindObjectOfType<Terrain>().heightmapPixelError);
    }

    [Fact]
    public void RestartMenuNoClosesItAndYesSavesAppliesAndRestarts()
    {
        Play();
        // Entry 1, saved as Deffered, opens the restart menu.
        Pick("CameraRenderMode", 1);
        Assert.True(Menu.RestartMenu.activeSelf);
        // No closes the menu but keeps the saved choice, and the host keeps running.
        Menu.RestartFalse.onClick.Invoke();
        Assert.False(Menu.RestartMenu.activeSelf);
        Assert.Equal("Deffered", Saved("CameraRenderMode"));
        Assert.True(Host.Running);

        Pick("CameraRenderMode", 2);
        // Yes saves VertexLit, applies it to the main camera and stops the host.
        Menu.RestartTrue.onClick.Invoke();
        Assert.Equal("VertexLit", Saved("CameraRenderMode"));
        Assert.Equal(RenderingPath.VertexLit, Camera.main.renderingPath);
        Assert.False(Host.Running);
        // The script runs as its own process, so its file is polled for up to 100 times 50 ms,
        // which is five seconds.
        for (int Wait = 0; Wait < 100 && !File.Exists(Path.Combine(Folder, "restarted")); Wait++)
        {
            Thread.Sleep(50);
        }
        Assert.True(File.Exists(Path.Combine(Folder, "restarted")));
    }

    [Fact]
    public void DisplayOptionsSetTheScreenAndAreSaved()
    {
        Play();
        Pick("FakeResolution", 0);
        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
        Assert.Equal("1280", Saved("ResolutionWidth"));
        Assert.Equal("720", Saved("ResolutionHeight"));

        Pick("ScreenMode", 1);
        Assert.Equal(FullScreenMode.MaximizedWindow, Screen.fullScreenMode);
        Assert.Equal("MaximizedWindow", Saved("ScreenMode"));

        Pick("Monitor", 1);
        Assert.Equal(1, PlayerPrefs.GetInt("UnitySelectMonitor"));
        Assert.Equal("1", Saved("Monitor"));

        Pick("API", 1);
        // API is not saved when it is picked; it is only written once Yes is clicked.
        Assert.Null(Saved("API"));
        Menu.RestartTrue.onClick.Invoke();
        Assert.Equal("Vulkan", Saved("API"));

        File.Delete(IniPath);
        // With no INI, MaximizedWindow is removed from ScreenMode's real values and entry 2 is
        // chosen before the first frames, and the mode must end as Windowed.
        Play(Built =>
        {
            Option("ScreenMode").RealValues.Remove("MaximizedWindow");
            Option("ScreenMode").Dropdown.value = 2;
        });
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
    }

    [Fact]
    public void AdvancedOptionsAreShownAndHidden()
    {
        Play();
        Menu.EnableDisableElements(true);
        Assert.True(Option("ContactShadows").Dropdown.gameObject.activeSelf);
        Assert.True(Option("ContactShadows").TextDescription.gameObject.activeSelf);
        Assert.True(Option("RealtimeReflections").Tmp.gameObject.activeSelf);

        Menu.EnableDisableElements(false);
        Assert.False(Option("ContactShadows").Dropdown.gameObject.activeSelf);
        Assert.False(Option("ContactShadows").TextDescription.gameObject.activeSelf);
        Assert.False(Option("RealtimeReflections").Tmp.gameObject.activeSelf);
        Assert.True(Option("ShadowQuality").Dropdown.gameObject.activeSelf);
    }

    [Fact]
    public void ALoadedSceneIsPreparedAndGetsEveryOptionButAnAdditiveOrBetweenLoad()
    {
        Play();
        // Zero lights and an unprepared camera act as markers: they change only if the loaded
        // scene is prepared and gets the options.
        QualitySettings.pixelLightCount = 0;
        Camera Added = new GameObject("Added Camera").AddComponent<Camera>();
        SceneManager.LoadScene("Level2", LoadSceneMode.Additive);
        SceneManager.LoadScene("Between", LoadSceneMode.Single);
        // Neither the Additive Level2 load nor the Single load of Between touched them.
        Assert.Equal(0, QualitySettings.pixelLightCount);
        Assert.False(Added.allowDynamicResolution);

        SceneManager.LoadScene("Level2", LoadSceneMode.Single);
        // A Single load of Level2 reapplies every option, which sets 12 pixel lights and gives the
        // added camera dynamic resolution.
        Assert.Equal(12, QualitySettings.pixelLightCount);
        Assert.True(Added.allowDynamicResolution);
    }

    [Fact]
    public void AResizedWindowJoinsTheResolutions()
    {
        Play();
        Screen.width = 1000;
        Screen.height = 700;
        Host.RunFrames(3);
        Assert.Contains("1000x700", Option("FakeResolution").RealValues);
        Assert.Contains(Option("FakeResolution").Dropdown.options, Entry => Entry.text == "1000x700");
    }

    [Fact]
    public void EditorButtonsFillEmptyLevelsAndTurnNormalIntoMedium()
    {
        Play();
        MenuInput Shadows = Option("ShadowQuality");
        Shadows.RealValues.Clear();
        Shadows.UserValues.Clear();
        Shadows.SelectedValue = "";
        Shadows.ValueDefault = "";
        // Emptied lists and defaults are refilled: the real values with Levels, the user values
        // with spaced names such as Very High, and the default with High.
        Menu.LoadAll();
        Assert.Equal(Levels, Shadows.RealValues);
        Assert.Equal("Very High", Shadows.UserValues[1]);
        Assert.Equal("High", Shadows.ValueDefault);

        MenuInput Grass = Option("GrassDensity");
        Grass.RealValues[1] = "Normal";
        Grass.UserValues[1] = "Normal";
        Grass.ValueDefault = "Normal";
        // Normal becomes Medium in both lists, while a Normal default becomes High.
        Menu.AnalysisReconstructor();
        Assert.Equal("Medium", Grass.RealValues[1]);
        Assert.Equal("Medium", Grass.UserValues[1]);
        Assert.Equal("High", Grass.ValueDefault);
    }

    [Theory]
    [InlineData(MenuInput.IsType.IsToggle, "hide dropdown, show toggle, hide master, platform toggles")]
    [InlineData(MenuInput.IsType.IsDropDown, "show dropdown, hide toggle, show master, platform dropdowns")]
    [InlineData(MenuInput.IsType.IsDynamic, "show dropdown, hide toggle, hide master, dynamic")]
    [InlineData(MenuInput.IsType.IsDisabled, "hide dropdown, hide toggle, hide master, disabled")]
    public void InspectorShowsTheFieldsOfEachType(MenuInput.IsType Type, string Fields)
    {
        MenuInput Item = new MenuInput("Option", Type, null, null, "", null, new List<string>(), new List<string>(), "", null, null, "", MenuInput.MQD.Disabled, false, false, "");
        Item.AdvancedOptionDropDowns = true;
        // A true IsDropDown, IsToggle or IsMasterQuality means hide, and the platform sections
        // appear when their predicates are false; for example, the IsDropDown type gives false
        // from IsDropDown, IsMasterQuality and IsDropDownandadvanceddropdown.
        string Shown = (Item.IsDropDown() ? "hide" : "show") + " dropdown, " + (Item.IsToggle() ? "hide" : "show") + " toggle, "
            + (Item.IsMasterQuality() ? "hide" : "show") + " master"
            + (Item.IsToggleandadvanceddropdown() ? "" : ", platform toggles") + (Item.IsDropDownandadvanceddropdown() ? "" : ", platform dropdowns")
            + (Item.IsDynamic() ? ", dynamic" : "") + (Item.IsDisabled() ? ", disabled" : "");
        Assert.Equal(Fields, Shown);
        Assert.False(Item.AdvancedItem());
    }

    [Fact]
    public void PlatformDefaultsApplyOnlyToThisPlatformAndVendor()
    {
        Play(Menu =>
        {
            List<MenuInput.PlatFormDefaultDropDown> Defaults = Menu.Options.Find(Item => Item.Name == "ShadowDistance").PlatFormDefaultDropDowns;
            // Of these entries, only the Linux NVIDIA one is expected to apply, giving Medium at
            // entry 3; the Windows and Linux ATI ones must be skipped.
            Defaults.Add(new MenuInput.PlatFormDefaultDropDown { Platform = RuntimePlatform.LinuxPlayer, GraphicsVendor = MenuInput.GraphicsVendor.NVIDIA, DefaultValue = "Medium" });
            Defaults.Add(new MenuInput.PlatFormDefaultDropDown { Platform = RuntimePlatform.WindowsPlayer, GraphicsVendor = MenuInput.GraphicsVendor.ALL, DefaultValue = "Low" });
            Defaults.Add(new MenuInput.PlatFormDefaultDropDown { Platform = RuntimePlatform.LinuxPlayer, GraphicsVendor = MenuInput.GraphicsVendor.ATI, DefaultValue = "VeryLow" });
            Menu.Options.Find(Item => Item.Name == "ChromaticAberrationLayer").ValueDefault = "";
        });
        Assert.Equal("Medium", Option("ShadowDistance").SelectedValue);
        Assert.Equal(3, Option("ShadowDistance").Dropdown.value);
        Assert.False(Option("MotionBlurLayer").Tmp.isOn);
        Assert.True(Option("ChromaticAberrationLayer").Tmp.isOn);
    }

    [Fact]
    public void AnEmptySavedValueFallsBackToTheDefault()
    {
        // Empty saved values count as missing: ShadowQuality falls back to High at entry 2, and
        // the vignette toggle returns to on and is saved as true.
        File.WriteAllText(IniPath, "ShadowQuality = \nVignetteLayer = \n");
        Play();
        Assert.Equal("High", Option("ShadowQuality").SelectedValue);
        Assert.Equal(2, Option("ShadowQuality").Dropdown.value);
        Assert.True(Option("VignetteLayer").Tmp.isOn);
        Assert.Equal("true", Saved("VignetteLayer"));
    }
}
