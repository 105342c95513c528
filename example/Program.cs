// The host's part: builds the example scene, runs the engine's frames and passes a player's
// actions, one a line on standard input, to the menu.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Keeps the built menu and the raw standard input in static fields, and Main sets Menu before any
/// command uses it.
/// </summary>
public static class Program
{
    static GraphicsPipeLineFrontend Menu;
    static Stream Input = Console.OpenStandardInput();

    public static void Main()
    {
        // Three frames run after the build and again after every command, so the engine's frame
        // work follows each change before the next line is read.
        Menu = ExampleScene.Build();
        Host.RunFrames(3);
        Console.WriteLine("Graphics menu started; settings in " + IniPath());
        string Line;
        // Host.Running is tested before a line is read, so once a command stops the host (restart
        // yes does, in the tests) no further input is consumed.
        while (Host.Running && (Line = ReadLine()) != null)
        {
            Run(Line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Host.RunFrames(3);
        }
    }

    // Reads no further than the line, so that a restarted program reads the lines that follow.
    static string ReadLine()
    {
        List<byte> Bytes = new List<byte>();
        int Next;
        while ((Next = Input.ReadByte()) != -1 && Next != '\n')
        {
            Bytes.Add((byte)Next);
        }
        // Returns null only when input ended before any byte, so a last line without a newline is
        // still returned. The bytes are decoded together, so multibyte characters stay whole, and
        // a trailing carriage return is trimmed: toggle GrainLayer followed by CR LF gives toggle
        // GrainLayer.
        return Next == -1 && Bytes.Count == 0 ? null : Encoding.UTF8.GetString(Bytes.ToArray()).TrimEnd('\r');
    }

    static void Run(string[] Words)
    {
        if (Words.Length == 0)
        {
            return;
        }
        // Holds the words after the command, joined by single spaces. For a one-word command the
        // count is 0 and Rest is empty.
        string Rest = string.Join(" ", Words, 1, Words.Length - 1);
        switch (Words[0])
        {
            case "pick":
                // The last word is the entry number and the words between are the name, so pick
                // ShadowQuality 3 gives ShadowQuality and 3. A bare pick gives a count of Max(-1,
                // 0) = 0, so the name is empty and the number is pick.
                Pick(string.Join(" ", Words, 1, Math.Max(Words.Length - 2, 0)), Words[Words.Length - 1]);
                break;
            case "toggle":
                MenuInput Option = Find(Rest);
                // The Unity object test fails when the option has no toggle, so dropdown options
                // and unknown names both get the message.
                if (Option != null && Option.Tmp)
                {
                    // The flip always changes the value, so the toggle's onValueChanged always
                    // fires and the menu reacts as it would to a click.
                    Option.Tmp.isOn = !Option.Tmp.isOn;
                }
                else
                {
                    Console.WriteLine("No toggle named '" + Rest + "'.");
                }
                break;
            case "advanced":
                if (Rest == "on" || Rest == "off")
                {
                    Menu.EnableDisableElements(Rest == "on");
                }
                else
                {
                    Console.WriteLine("Say 'advanced on' or 'advanced off'.");
                }
                break;
            case "restart":
                // Yes or no is refused unless the restart menu is showing. Either answer invokes
                // the matching button's onClick, as a click would.
                if (!Menu.RestartMenu.activeSelf)
                {
                    Console.WriteLine("The restart menu is not open.");
                }
                else if (Rest == "yes" || Rest == "no")
                {
                    (Rest == "yes" ? Menu.RestartTrue : Menu.RestartFalse).onClick.Invoke();
                }
                else
                {
                    Console.WriteLine("Say 'restart yes' or 'restart no'.");
                }
                break;
            case "resize":
                // The length test comes first so that Words[1] and Words[2] exist before they are
                // parsed.
                if (Words.Length == 3 && int.TryParse(Words[1], out int Width) && int.TryParse(Words[2], out int Height) && Width > 0 && Height > 0)
                {
                    // Only the screen size changes here. On the following frames the menu adds the
                    // new size to FakeResolution's entries, as the resized-window test shows.
                    Screen.width = Width;
                    Screen.height = Height;
                }
                else
                {
                    Console.WriteLine("Say 'resize <width> <height>' with two positive whole numbers.");
                }
                break;
            case "scene":
                // In the tests, only a Single load of Level2 makes the menu reapply its options;
                // an Additive load or a scene named Between does not.
                SceneManager.LoadScene(Rest, LoadSceneMode.Single);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command '" + Words[0] + "': pick, toggle, advanced, restart, resize, scene or show.");
                break;
        }
    }

    static MenuInput Find(string Name)
    {
        return Menu.Options.Find(Option => Option.Name == Name);
    }

    static void Pick(string Name, string Number)
    {
        MenuInput Option = Find(Name);
        if (Option == null || !Option.Dropdown)
        {
            Console.WriteLine("No dropdown named '" + Name + "'.");
        }
        else if (!int.TryParse(Number, out int Entry) || Entry < 0 || Entry >= Option.Dropdown.options.Count)
        {
            Console.WriteLine("'" + Number + "' is not an entry of " + Name + ": 0 to " + (Option.Dropdown.options.Count - 1) + ".");
        }
        else
        {
            // Assigning value is what drives the menu, as the tests' Pick does, and the checks
            // above keep it within 0 to Count - 1.
            Option.Dropdown.value = Entry;
        }
    }

    static string IniPath()
    {
        return Path.Combine(Application.persistentDataPath, "le_graphicsmanager.ini");
    }

    static void Show()
    {
        Console.WriteLine("Quality settings:");
        // Uses reflection over QualitySettings' public fields. GetValue(null) reads them as static
        // fields, so properties are not listed.
        foreach (FieldInfo Setting in typeof(QualitySettings).GetFields())
        {
            Console.WriteLine("  " + Setting.Name + " = " + Setting.GetValue(null));
        }
        foreach (Camera Cam in Object.FindObjectsOfType<Camera>())
        {
            Console.WriteLine("Camera " + Cam.name + ": " + Cam.renderingPath + ", HDR " + Cam.allowHDR + ", MSAA " + Cam.allowMSAA + ", dynamic resolution " + Cam.allowDynamicResolution);
        }
        PostProcessLayer Layer = Object.FindObjectOfType<PostProcessLayer>();
        Console.WriteLine("Anti-aliasing: " + Layer.antialiasingMode + ", SMAA quality " + Layer.subpixelMorphologicalAntialiasing.quality);
        foreach (Light Lamp in Object.FindObjectsOfType<Light>())
        {
            Console.WriteLine("Light " + Lamp.name + ": " + Lamp.type + ", shadows " + Lamp.shadows + ", " + Lamp.renderMode);
        }
        foreach (Terrain Land in Object.FindObjectsOfType<Terrain>())
        {
            Console.WriteLine("Terrain: pixel error " + Land.heightmapPixelError + ", basemap distance " + Land.basemapDistance);
        }
        foreach (ReflectionProbe Probe in Object.FindObjectsOfType<ReflectionProbe>())
        {
            Console.WriteLine("Reflection probe " + Probe.name + ": " + (Probe.enabled ? "on" : "off") + ", resolution " + Probe.resolution);
        }
        foreach (LightProbeGroup Group in Object.FindObjectsOfType<LightProbeGroup>())
        {
            Console.WriteLine("Light probe group: " + (Group.enabled ? "on" : "off"));
        }
        foreach (MeshRenderer Renderer in Object.FindObjectsOfType<MeshRenderer>())
        {
            Console.WriteLine("Materials of " + Renderer.name + ": " + string.Join(", ", Array.ConvertAll(Renderer.sharedMaterials, Material => Material.name)));
        }
        foreach (PostProcessVolume Volume in Object.FindObjectsOfType<PostProcessVolume>())
        {
            foreach (PostProcessEffectSettings Effect in Volume.profile.settings)
            {
                Console.WriteLine("Post-processing " + Effect.GetType().Name + ": " + (Effect.enabled.value ? "on" : "off"));
            }
            Volume.profile.TryGetSettings(out Bloom Bloom);
            Volume.profile.TryGetSettings(out ColorGrading Grading);
            Volume.profile.TryGetSettings(out ScreenSpaceReflections Reflections);
            Console.WriteLine("  bloom dirt " + Bloom.dirtIntensity.value + ", exposure " + Grading.postExposure.value + ", reflections preset " + Reflections.preset.value);
        }
        // The Monitor option stores its choice in this PlayerPrefs key, as the display test
        // checks.
        Console.WriteLine("Screen: " + Screen.width + "x" + Screen.height + ", " + Screen.fullScreenMode + ", UnitySelectMonitor " + PlayerPrefs.GetInt("UnitySelectMonitor"));
        Console.WriteLine("Options:");
        foreach (MenuInput Option in Menu.Options)
        {
            // Behaviour is the common type of the two controls; each option uses whichever of them
            // it has, for the hidden check.
            Behaviour Control = Option.Dropdown ? Option.Dropdown : Option.Tmp;
            string Shown = Option.Dropdown ? Option.Dropdown.captionText.text : Option.Tmp.isOn.ToString();
            // SelectedValue is the stored value and Shown is what the control displays, so
            // ShadowQuality at entry 4 prints Low (shows Low). An option whose control is
            // inactive, such as ContactShadows before advanced on, ends with hidden.
            Console.WriteLine("  " + Option.Name + " = " + Option.SelectedValue + " (shows " + Shown + (Control.gameObject.activeSelf ? ")" : ", hidden)"));
        }
        if (Menu.RestartMenu.activeSelf)
        {
            Console.WriteLine("The restart menu is open: restart yes or restart no.");
        }
        Console.WriteLine(IniPath() + ":");
        Console.WriteLine(File.ReadAllText(IniPath()));
    }
}
