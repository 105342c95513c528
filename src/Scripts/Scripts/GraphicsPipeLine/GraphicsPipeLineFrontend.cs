/*
 * Builds a graphics settings menu from the Options list and keeps it in step with an ini store
 * named by LE_GraphicsManager. Each entry is a dropdown, toggle, dynamic list or disabled control.
 * Start reads saved values through Rerun, rebuilds every widget through LoadAll and its per-type
 * helpers, and attaches change listeners only on that first pass. A dropdown or toggle change is
 * written to the ini and passed to GraphicsPipeLineBackend.MassApply when a backend exists. A
 * dynamic change goes through DynamicRunCore, which applies resolution, screen mode, monitor and
 * API choices itself. QuestionResolution (the FakeResolution index), canrun and IgnoreMePlz are
 * shared with the FixedUpdate screen-size watcher and the resolution coroutines.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine.Events;



/// <summary>
/// Needs RestartMenu, RestartTrue and RestartFalse assigned in the scene. A GraphicsPipeLineBackend
/// is looked up with FindObjectOfType on every apply, and each call is skipped when none is found.
/// </summary>
[System.Serializable]
public class GraphicsPipeLineFrontend : MonoBehaviour
{
    /// <summary>
    /// Listeners and lambdas capture positions in this list (SetupDropDownButtons, IsToggle,
    /// SetupDynamic), so reordering or inserting entries at runtime would point those captured
    /// indices at other options.
    /// </summary>
    public List<MenuInput> Options = new List<MenuInput>();
    /// <summary>
    /// IsDynamic rebuilds this for the "API" entry with four device types in a fixed order, and
    /// that order becomes the order of the API dropdown's values.
    /// </summary>
    [HideInInspector]
    public List<GraphicsDeviceType> Device = new List<GraphicsDeviceType>();

    /// <summary>
    /// DynamicRunCore clears and refills this alongside the FakeResolution entry's RealValues, then
    /// indexes it with that dropdown's value, so the code relies on both lists lining up entry for
    /// entry.
    /// </summary>
    [SerializeField, HideInEditorMode]
    public List<Resolution> Resolutions = new List<Resolution>();

    /// <summary>
    /// Shown side by side with Medium in the Odin inspector under the "Grouping" horizontal group.
    /// </summary>
    [HorizontalGroup("Grouping", 0)]
    public string Advanced = "Advanced";
    [HorizontalGroup("Grouping", 0)]
    public string Medium = "Medium";

    /// <summary>
    /// True only during the Rerun call made from Start. It gates pushing saved toggle state into
    /// the widgets and attaching dropdown listeners, and Rerun clears it at its end.
    /// </summary>
    bool firsttime = false;
    /// <summary>
    /// Name passed to every IniFile constructor and to ini.Save in EndTasks, so all reads and
    /// writes share one store.
    /// </summary>
    string LE_GraphicsManager = "le_graphicsmanager";
    /// <summary>
    /// Filled by DynamicRunCore from the chosen Resolutions entry and then copied into Rez.
    /// </summary>
    int ResolutionHeight;
    int ResolutionWidth;
    public Button RestartTrue;
    public Button RestartFalse;
    public GameObject RestartMenu;
    /// <summary>
    /// Target size applied by ResolutionResolver. Only width and height are assigned in this class,
    /// so the refreshRate it passes keeps the struct's default. The foreach loops that declare a
    /// local named Rez shadow this field and leave it unchanged.
    /// </summary>
    Resolution Rez;
    /// <summary>
    /// Enables the "sent update" log lines in RunDropdownBackend.
    /// </summary>
    public bool DebugLogger = false;

    public string OptionID;
    public TextMeshProUGUI TNormal;
    public TextMeshProUGUI TAdvanced;

    /// <summary>
    /// The order matters. The backend is prepared first and sceneLoaded is subscribed. firsttime is
    /// then set so Rerun wires listeners, advanced controls are hidden, and screen-size tracking is
    /// enabled last.
    /// </summary>
    public void Start()
    {

        PrepareBackend();
        SceneManager.sceneLoaded += OnSceneLoaded;
        // Renames the hosting GameObject, whatever it was called in the scene.
        this.name = "GraphicsManager";
        firsttime = true;
        // An empty check string means dynamic and dropdown entries are read, saved and wired as
        // well as toggles.
        Rerun("");
        EnableDisableElements(false);
        // FixedUpdate does nothing while canrun is false, so resize tracking starts only once the
        // first population has finished.
        canrun = true;
    }

    /// <summary>
    /// Records the screen size before Start, so the first FixedUpdate compares against the size at
    /// load rather than a zero vector.
    /// </summary>
    public void Awake()
    {
        lastScreenSize = new Vector2(Screen.width, Screen.height);

    }

    /// <summary>
    /// Index of the "FakeResolution" entry, set when IsDynamic handles that entry. Until then it is
    /// 0, so any Options[QuestionResolution] call made earlier acts on Options[0].
    /// </summary>
    int QuestionResolution = 0;
    /// <summary>
    /// Stands for the current window size when it is not among Screen.resolutions, so that
    /// Resolutions gets a matching entry. Only its width and height are assigned.
    /// </summary>
    Resolution ResolutionMadeUp;

    /// <summary>
    /// Inspector button that rewrites every "Normal" in an option's RealValues or UserValues to
    /// "Medium". When a replacement happens, it also sets that option's ValueDefault to "High".
    /// Options without "Normal" are left untouched.
    /// </summary>
    [Button]
    public void AnalysisReconstructor()
    {
        foreach (MenuInput Option in Options)
        {
            for (int i = 0; i < Option.RealValues.Count; i++)
            {
                if (Option.RealValues[i] == "Normal")
                {
                    Option.RealValues[i] = "Medium";
                    Option.ValueDefault = "High";
                }
            }
            for (int i = 0; i < Option.UserValues.Count; i++)
            {
                if (Option.UserValues[i] == "Normal")
                {
                    Option.UserValues[i] = "Medium";
                    Option.ValueDefault = "High";
                }
            }
        }
    }
    /// <summary>
    /// Copies the MasterQuality dropdown index onto every other values0_5 dropdown, writing each
    /// one's captions, SelectedValue and ini entry. The index stays 0 if no option has that name.
    /// For example, index 2 gives each such option RealValues[2], which is "High" in the six-level
    /// list IsDropDown builds.
    /// </summary>
    public void MasterQuality()
    {
        int MasterQualityValue = 0;
        foreach (MenuInput Option in Options)
        {
            if (Option.Name == "MasterQuality")
            {
                MasterQualityValue = Option.Dropdown.value;
                break;
            }
        }
        foreach (MenuInput Option in Options)
        {
            // The master index is used unchecked, so each values0_5 option needs at least
            // MasterQualityValue + 1 entries in both RealValues and UserValues.
            if (Option.type == MenuInput.IsType.IsDropDown)
            {
                if (Option.MasterQualityDefault == MenuInput.MQD.values0_5)
                {
                    // Skips the master entry so its own selection is not rewritten.
                    if (Option.Name == "MasterQuality")
                    {
                        continue;
                    }
                    Option.Dropdown.value = MasterQualityValue;
                    Options[QuestionResolution].Dropdown.RefreshShownValue();
                    Option.SelectedValue = Option.RealValues[MasterQualityValue];
                    Option.Dropdown.captionText.text = Option.UserValues[MasterQualityValue];
                    Option.Dropdown.itemText.text = Option.UserValues[MasterQualityValue];
                    Option.TextDescription.text = Option.ValueDescription;
                    // With RunDeep true this only refreshes SelectedValue, or opens the restart
                    // menu for RequiresRestart options. The backend is not called here;
                    // RunDropdownBackend sends every option after MasterQuality returns.
                    DropdownValueChanged(Options.IndexOf(Option), true);

                    // Every matching option is written and saved to disk immediately, so one
                    // MasterQuality change causes one ini save per option.
                    IniFile ini = new IniFile(LE_GraphicsManager); Save(Option, ini); EndTasks(ini);
                }
            }
            // Runs whether or not this option took the values0_5 branch above. When both run, this
            // branch sets SelectedValue and the captions last. Master levels map onto three grass
            // levels: 4–5 give index 0, 2–3 give 1, and 0–1 give 2.
            if (Option.Name == "GrassDensity")
            {
                int GrassIndex = -1;
                if (MasterQualityValue == 5 || MasterQualityValue == 4)
                {
                    GrassIndex = 0;
                }
                if (MasterQualityValue == 3 || MasterQualityValue == 2)
                {
                    GrassIndex = 1;
                }
                if (MasterQualityValue == 1 || MasterQualityValue == 0)
                {
                    GrassIndex = 2;
                }
                // A master value outside 0–5 leaves GrassIndex at -1. The option then keeps its
                // current value but is still saved below.
                if (GrassIndex != -1)
                {
                    Option.SelectedValue = Option.RealValues[GrassIndex];
                    Option.Dropdown.captionText.text = Option.UserValues[GrassIndex];
                    Option.Dropdown.itemText.text = Option.UserValues[GrassIndex];
                    Option.TextDescription.text = Option.ValueDescription;
                }

                IniFile grassIni = new IniFile(LE_GraphicsManager); Save(Option, grassIni); EndTasks(grassIni);
            }
        }
    }

    /// <summary>
    /// Shows (true) or hides (false) the widgets of options flagged IsAvancedMenu; all other
    /// options are left alone. When showing, IsDisabled entries are still hidden and their dropdown
    /// is disabled. Start calls this with false, so advanced controls begin hidden.
    /// </summary>
    public void EnableDisableElements(bool value)
    {
        if (value)
        {
            foreach (MenuInput Option in Options)
            {
                if (Option.IsAvancedMenu)
                {
                    if (Option.type == MenuInput.IsType.IsDropDown)
                    {
                        Option.Dropdown.gameObject.SetActive(true);
                        Option.TextDescription.gameObject.SetActive(true);
                        Option.Dropdown.enabled = true;
                    }
                    if (Option.type == MenuInput.IsType.IsDynamic)
                    {
                        Option.Dropdown.gameObject.SetActive(true);
                        Option.TextDescription.gameObject.SetActive(true);
                        Option.Dropdown.enabled = true;
                    }
                    if (Option.type == MenuInput.IsType.IsToggle)
                    {
                        Option.Tmp.gameObject.SetActive(true);
                    }
                    if (Option.type == MenuInput.IsType.IsDisabled)
                    {
                        Option.Dropdown.enabled = false;
                        Option.Dropdown.image = null;
                        Option.Dropdown.gameObject.SetActive(false);
                        Option.TextDescription.gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {

            foreach (MenuInput Option in Options)
            {
                if (Option.IsAvancedMenu)
                {
                    if (Option.type == MenuInput.IsType.IsDropDown)
                    {
                        Option.Dropdown.gameObject.SetActive(false);
                        Option.TextDescription.gameObject.SetActive(false);
                    }
                    if (Option.type == MenuInput.IsType.IsDynamic)
                    {
                        Option.Dropdown.gameObject.SetActive(false);
                        Option.TextDescription.gameObject.SetActive(false);
                    }
                    if (Option.type == MenuInput.IsType.IsToggle)
                    {
                        Option.Tmp.gameObject.SetActive(false);
                    }
                    if (Option.type == MenuInput.IsType.IsDisabled)
                    {
                        Option.Dropdown.gameObject.SetActive(false);
                        Option.TextDescription.gameObject.SetActive(false);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Works in two passes. The first pass reads the ini: toggles resolve from the saved value,
    /// then ValueDefault, then the platform list, then on. Dynamic entries load through
    /// SetupDynamicValue, and dropdowns take their saved text. LoadAll then rebuilds the widgets.
    /// The second pass writes toggles back (and dropdowns too unless Check is "dontrerun"), and
    /// attaches listeners on the first run.
    /// </summary>
    void Rerun(string Check)
    {
        //read all and fill in the current options
        IniFile ini = new IniFile(LE_GraphicsManager);

        for (int i = 0; i < Options.Count; i++)
        {
            string SavedValue = null;


            if (Options[i].type == MenuInput.IsType.IsToggle)
            {
                SavedValue = Read(ini, Options[i]);
                // Read returns "" when nothing is stored. Any stored text other than "true" counts
                // as off.
                if (SavedValue != "")
                {
                    Options[i].SelectedValue = SavedValue;
                    if (Options[i].SelectedValue == "true")
                    {
                        Options[i].Toggle = true;
                        // Only the first run pushes the state into the widget. On later runs the
                        // Toggle field is what IsToggle copies into isOn during LoadAll.
                        if (firsttime)
                        {
                            Options[i].Tmp.isOn = true;
                        }
                    }
                    else
                    {
                        Options[i].Toggle = false;
                        if (firsttime)
                        {
                            Options[i].Tmp.isOn = false;
                        }
                    }
                }
                else
                {
                    // With a non-empty ValueDefault, the result follows the current Toggle field,
                    // not the text of ValueDefault. SelectedValue holds ValueDefault only briefly
                    // and is then replaced with "true" or "false".
                    if (Options[i].ValueDefault != "")
                    {
                        Options[i].SelectedValue = Options[i].ValueDefault;
                        if (Options[i].Toggle)
                        {
                            Options[i].SelectedValue = "true";
                            Options[i].Toggle = true;
                            Options[i].Tmp.isOn = true;

                        }
                        else
                        {
                            Options[i].SelectedValue = "false";
                            Options[i].Toggle = false;
                            Options[i].Tmp.isOn = false;
                        }
                        }
                    else
                    {
                        // Each PlatFormDefaultToggles entry matching Application.platform sets the
                        // state, so with several matches the last one wins. With no match the
                        // toggle defaults to on.
                        bool PlatformFound = false;
                        foreach (MenuInput.PlatFormDefaultToggle ToggleMangement in Options[i].PlatFormDefaultToggles)
                        {
                            if (ToggleMangement.Platform == Application.platform)
                            {
                                PlatformFound = true;
                                if (ToggleMangement.Toggle)
                                {
                                    Options[i].SelectedValue = "true";
                                    Options[i].Tmp.isOn = true;
                                    Options[i].Toggle = true;
                                }
                                if (!ToggleMangement.Toggle)
                                {
                                    Options[i].SelectedValue = "false";
                                    Options[i].Tmp.isOn = false;
                                    Options[i].Toggle = false;
                                }
                            }
                        }
                        if (PlatformFound != true)
                        {
                            Options[i].SelectedValue = "true";
                            Options[i].Tmp.isOn = true;
                            Options[i].Toggle = true;
                        }
                    }
                 }
                
            }



            // "dontrerun" comes from delegateConstructor after a toggle click, so dynamic and
            // dropdown entries are not read again or reapplied on that path.
            if (Check != "dontrerun")
            {
                if (Options[i].type == MenuInput.IsType.IsDynamic)
                {
                    // SetupDynamicValue does nothing for "LoadAll" when the option has
                    // RequiresRestart set, so such dynamic entries are not loaded here.
                    SetupDynamicValue(i, "LoadAll");
                }



                if (Options[i].type == MenuInput.IsType.IsDropDown)
                {
                    // For ControlFloat10 options Read divides the stored number by ten; for
                    // example, a stored "15" becomes "1.5".
                    SavedValue = Read(ini, Options[i]);
                    Options[i].SelectedValue = SavedValue;
                }

            }

        }

        //load and connect all
        LoadAll();
        // Toggles are always written back, so a default chosen in the first pass is persisted even
        // when nothing was stored before.
        for (int i = 0; i < Options.Count; i++)
        {
            if (Options[i].type == MenuInput.IsType.IsToggle)
            {
                Save(Options[i], ini);
            }
            if (Check != "dontrerun")
            {
                if (Options[i].type == MenuInput.IsType.IsDropDown)
                {
                    Save(Options[i], ini);
                }

                // Listener wiring runs once per component life. SetupDropDownButtons also strips
                // existing listeners before adding its own.
                if (firsttime && Options[i].type == MenuInput.IsType.IsDropDown)
                {
                    SetupDropDownButtons(Options[i].Dropdown, i);
                }


                if (firsttime && Options[i].type == MenuInput.IsType.IsDynamic)
                {
                    SetupDynamic(Options[i].Dropdown, i);
                }

            }
        }
        // Clearing the flag makes later Rerun calls skip listener wiring and the first-run isOn
        // pushes.
        firsttime = false;

        // The ini is saved once, after all the Set calls of both passes.
        EndTasks(ini);
    }
    /// <summary>
    /// Inspector button as well as the second step of Rerun. Each existing widget is disabled and
    /// re-enabled, then the option is handled by its type's builder. A missing widget is skipped
    /// through Unity's object truth test.
    /// </summary>
    [Button]
    public void LoadAll()
    {
        // Toggle every element off and on so it gets loaded
        for (int i = 0; i < Options.Count; i++)
        {

            if (Options[i].Dropdown)
            {
                Options[i].Dropdown.enabled = false;
                Options[i].Dropdown.enabled = true;
            }
            if (Options[i].Tmp)
            {
                Options[i].Tmp.enabled = false;
                Options[i].Tmp.enabled = true;
            }
            if (Options[i].TextDescription)
            {
                Options[i].TextDescription.enabled = false;
                Options[i].TextDescription.enabled = true;
            }
            switch (Options[i].type)
            {
                case MenuInput.IsType.IsDisabled:

                    // Disabled options keep their GameObjects active and have only their
                    // components disabled.
                    IsDisplayed(i, false);
                    break;
                case MenuInput.IsType.IsDropDown:
                    IsDropDown(i);
                    break;
                case MenuInput.IsType.IsDynamic:
                    IsDynamic(i);
                    break;
                case MenuInput.IsType.IsToggle:
                    IsToggle(i);
                    break;
                default:
                    break;


            }
        }
    }

    /// <summary>
    /// Sets enabled on whichever of the three widgets exist. Unset references are skipped by the
    /// Unity object truth test.
    /// </summary>
    public void IsDisplayed(int i, bool outcome)
    {
        if (Options[i].Dropdown)
        {
            Options[i].Dropdown.enabled = outcome;
        }
        if (Options[i].Tmp)
        {
            Options[i].Tmp.enabled = outcome;
        }
        if (Options[i].TextDescription)
        {
            Options[i].TextDescription.enabled = outcome;
        }
    }
    /// <summary>
    /// Removes listeners before assigning isOn, so the programmatic assignment cannot trigger
    /// delegateConstructor. Then it adds a single handler, so repeated LoadAll calls never stack
    /// handlers. Label, child label and object name are all set to ValueDescription, which requires
    /// a TextMeshProUGUI child under the toggle.
    /// </summary>
    public void IsToggle(int i)
    {
        if (Options[i].Tmp)
        {
            Options[i].Tmp.enabled = false;
            Options[i].Tmp.enabled = true;

            Options[i].Tmp.gameObject.SetActive(false);
            Options[i].Tmp.gameObject.SetActive(true);

            Options[i].Tmp.onValueChanged.RemoveAllListeners();
            Options[i].Tmp.isOn = Options[i].Toggle;
            Options[i].Tmp.GetComponentInChildren<TextMeshProUGUI>().text = Options[i].ValueDescription;
            Options[i].Tmp.GetComponentInChildren<TextMeshProUGUI>().name = Options[i].ValueDescription;
            Options[i].Tmp.name = Options[i].ValueDescription;
            // The bool argument is ignored because delegateConstructor flips the stored Toggle
            // itself. The lambda captures i.
            Options[i].Tmp.onValueChanged.AddListener((bool a) => { delegateConstructor(i); });

        }
    }

    /// <summary>
    /// Fills the dropdown from UserValues, then selects the entry whose RealValues item equals
    /// SelectedValue. An empty SelectedValue resolves a default instead. ClearOptions runs only
    /// when ValueDescription and TextDescription are both non-null; otherwise items are appended to
    /// whatever the dropdown already holds.
    /// </summary>
    public void IsDropDown(int i)
    {
        if (Options[i] != null)
        {
            if (Options[i].ValueDescription != null && Options[i].TextDescription != null)
            {

                Options[i].TextDescription.text = Options[i].ValueDescription;
                Options[i].TextDescription.name = Options[i].ValueDescription;
                Options[i].Dropdown.name = Options[i].ValueDescription;
                Options[i].Dropdown.ClearOptions();
            }

            foreach (string UserValue in Options[i].UserValues)
            {

                Options[i].Dropdown.options.Add(new TMP_Dropdown.OptionData(UserValue));
            }

            // A null SelectedValue is not equal to "", so it takes the else branch.
            if (Options[i].SelectedValue == "")
            {
                // An empty values0_5 option gets the six standard levels with "High" as default,
                // and the method returns. The widget was filled before these lists existed, so it
                // stays empty until IsDropDown runs again.
                if (Options[i].UserValues.Count == 0 && Options[i].RealValues.Count == 0 && Options[i].MasterQualityDefault == MenuInput.MQD.values0_5)
                {


                    Options[i].UserValues.Add("Ultra"); Options[i].UserValues.Add("Very High"); Options[i].UserValues.Add("High"); Options[i].UserValues.Add("Medium");
                    Options[i].UserValues.Add("Low"); Options[i].UserValues.Add("Very Low");

                    Options[i].RealValues.Add("Ultra"); Options[i].RealValues.Add("VeryHigh"); Options[i].RealValues.Add("High"); Options[i].RealValues.Add("Medium");
                    
                    Options[i].RealValues.Add("Low"); Options[i].RealValues.Add("VeryLow"); Options[i].ValueDefault = "High";
                    return;
                }


                // RealValues is indexed with positions taken from UserValues, so it must hold at
                // least as many entries. The platform scan repeats for each index with the same
                // outcome, and the last matching entry wins.
                for (int ix = 0; ix < Options[i].UserValues.Count; ix++)
                {

                    for (int k = 0; k < Options[i].PlatFormDefaultDropDowns.Count; k++)
                    {
                        if (Options[i].PlatFormDefaultDropDowns[k].Platform == Application.platform)
                        {
                            // The vendor test checks whether the enum member's name contains the
                            // vendor string the system reports. An ALL entry matches any vendor.
                            if (Options[i].PlatFormDefaultDropDowns[k].GraphicsVendor.ToString().Contains(SystemInfo.graphicsDeviceVendor))
                            {
                                Options[i].ValueDefault = Options[i].PlatFormDefaultDropDowns[k].DefaultValue;
                                Options[i].SelectedValue = Options[i].PlatFormDefaultDropDowns[k].DefaultValue;
                            }

                            if (Options[i].PlatFormDefaultDropDowns[k].GraphicsVendor == MenuInput.GraphicsVendor.ALL)
                            {
                                Options[i].ValueDefault = Options[i].PlatFormDefaultDropDowns[k].DefaultValue;
                                Options[i].SelectedValue = Options[i].PlatFormDefaultDropDowns[k].DefaultValue;
                            }
                        }

                    }

                    // Selects the entry whose RealValues item equals the resolved ValueDefault. If
                    // none matches, the dropdown keeps its previous index.
                    if (Options[i].ValueDefault == Options[i].RealValues[ix])
                    {
                        Options[i].Dropdown.value = ix;
                        // The refresh targets the FakeResolution entry's dropdown; this option's
                        // captions are written by hand on the following lines.
                        Options[QuestionResolution].Dropdown.RefreshShownValue();
                        
                        Options[i].SelectedValue = Options[i].RealValues[ix];
                        Options[i].Dropdown.captionText.text = Options[i].UserValues[ix];
                        Options[i].Dropdown.itemText.text = Options[i].UserValues[ix];
                        Options[i].TextDescription.text = Options[i].ValueDescription;
                    }

                }

            }
            else
            {

                // The saved value is matched against RealValues. When nothing matches, the index
                // and captions stay as they were.
                for (int ix = 0; ix < Options[i].UserValues.Count; ix++)
                {
                    if (Options[i].SelectedValue == Options[i].RealValues[ix])
                    {
                        Options[i].Dropdown.value = ix;
                        Options[QuestionResolution].Dropdown.RefreshShownValue();
                        Options[i].Dropdown.captionText.text = Options[i].UserValues[ix];
                        Options[i].Dropdown.itemText.text = Options[i].UserValues[ix];
                        Options[i].TextDescription.text = Options[i].ValueDescription;
                    }
                }

            }
        }
    }


    /// <summary>
    /// Clears the option's value lists and rebuilds them from live system state for four known
    /// names. SelectedValue comes from the ini and may be "". DelegateOutDefaults then fills the
    /// widget, using a per-name fallback when nothing was saved. Dynamic entries with any other
    /// name end up with empty lists.
    /// </summary>
    public void IsDynamic(int i)
    {

        Options[i].RealValues.Clear();
        Options[i].UserValues.Clear();

        // A fresh IniFile is created only for reading here; nothing is saved in this method.
        IniFile ini = new IniFile(LE_GraphicsManager);
        Options[i].SelectedValue = "";
        Options[i].SelectedValue = ReadDynamic(ini, Options[i]);

        if (Options[i].Name == "Monitor")
        {
            // One value per connected display, "0", "1" and so on. With two displays the lists are
            // "0" and "1", and the fallback is "1", the last display.
            for (int x = 0; x < Display.displays.Length; x++)
            {
                // The capacity increments only pre-size storage; the Add calls determine Count.
                Options[i].RealValues.Capacity++;
                Options[i].UserValues.Capacity++;
                Options[i].RealValues.Add(x.ToString());
                Options[i].UserValues.Add(x.ToString());
            }
            DelegateOutDefaults(i, Options[i].RealValues[Options[i].UserValues.Count - 1]);
        }

        if (Options[i].Name == "FakeResolution")
        {
            // Every later use of QuestionResolution depends on this assignment, which happens once
            // LoadAll reaches the FakeResolution entry.
            QuestionResolution = i;
            foreach (Resolution Rez in Screen.resolutions)
            {

                // Entries are de-duplicated by "WxH" text, so modes differing only in refresh rate
                // collapse into the first one listed. For example, 1920x1080 at 60 and at 144 give
                // one entry, and Resolutions keeps the 60 one.
                if (!Options[i].UserValues.Contains(Rez.width + "x" + Rez.height))
                {

                    Resolutions.Add(Rez);
                    Options[i].RealValues.Capacity++;
                    Options[i].UserValues.Capacity++;
                    Options[i].RealValues.Add(Rez.width + "x" + Rez.height);
                    Options[i].UserValues.Add(Rez.width + "x" + Rez.height);
                }


            }

            // A window size that is not a listed mode is appended last. The fallback then picks
            // that current size; otherwise it picks the last listed mode.
            if (!Options[i].UserValues.Contains(Screen.width + "x" + Screen.height))
            {
               
                Options[i].RealValues.Add(Screen.width + "x" + Screen.height);
                Options[i].UserValues.Add(Screen.width + "x" + Screen.height);
                ResolutionMadeUp.height = Screen.height;
                ResolutionMadeUp.width = Screen.width;
                if (!Resolutions.Contains(ResolutionMadeUp))
                {
                    Resolutions.Add(ResolutionMadeUp);
                }
            }
            DelegateOutDefaults(i, Options[i].RealValues[Options[i].RealValues.Count - 1]);
        }

        // Three fixed modes. The "Windowed" fallback is matched against UserValues, where it
        // appears with the same text at index 2.
        if (Options[i].Name == "ScreenMode")

        {
            Options[i].RealValues.Add("ExclusiveFullScreen");
            Options[i].RealValues.Add("MaximizedWindow");
            Options[i].RealValues.Add("Windowed");

            Options[i].UserValues.Add("Exclusive FullScreen");            
            Options[i].UserValues.Add("Fullscreen Window");
            Options[i].UserValues.Add("Windowed");

            Options[i].RealValues.Capacity++;
            DelegateOutDefaults(i, "Windowed");
        }

        // Lists four device types by their enum names. The fallback is the name of the running
        // device type; if that is not one of the four, nothing is selected when no value was
        // saved.
        if (Options[i].Name == "API")
        {
            Device.Clear();
            Device.Add(GraphicsDeviceType.Direct3D12);
            Device.Add(GraphicsDeviceType.Vulkan);
            Device.Add(GraphicsDeviceType.Direct3D11);
            Device.Add(GraphicsDeviceType.OpenGLCore);
           
            foreach (GraphicsDeviceType AllowedDevice in Device)
            {
                Options[i].RealValues.Add(AllowedDevice.ToString());
                Options[i].UserValues.Add(AllowedDevice.ToString());
            }
                       
            Options[i].RealValues.Capacity++;
            DelegateOutDefaults(i, SystemInfo.graphicsDeviceType.ToString());
        }


    }

    /// <summary>
    /// Rebuilds the widget items from UserValues. With no saved value, DefaultValue is compared
    /// with the display texts, and SelectedValue becomes the option's ValueDefault rather than the
    /// matched entry. With a saved value, the match is against RealValues. When nothing matches,
    /// the index is left alone.
    /// </summary>
    public void DelegateOutDefaults(int i, string DefaultValue)
    {
        Options[i].Dropdown.ClearOptions();
        foreach (string UserValue in Options[i].UserValues)
        {

            Options[i].Dropdown.options.Add(new TMP_Dropdown.OptionData(UserValue));
        }

        if (Options[i].SelectedValue == "")
        {
            for (int ix = 0; ix < Options[i].UserValues.Count; ix++)
            {   
                if (DefaultValue == Options[i].UserValues[ix])
                {
                    Options[i].Dropdown.value = ix;
                    Options[QuestionResolution].Dropdown.RefreshShownValue();
                    Options[i].SelectedValue = Options[i].ValueDefault;
                    Options[i].Dropdown.captionText.text = Options[i].UserValues[ix];
                    Options[i].Dropdown.itemText.text = Options[i].UserValues[ix];
                    Options[i].TextDescription.text = Options[i].ValueDescription;
                }

            }
        }
        else
        {
            for (int ix = 0; ix < Options[i].UserValues.Count; ix++)
            {
                if (Options[i].SelectedValue == Options[i].RealValues[ix])
                {
                    Options[i].Dropdown.value = ix;
                    Options[QuestionResolution].Dropdown.RefreshShownValue();
                    Options[i].Dropdown.captionText.text = Options[i].UserValues[ix];
                    Options[i].Dropdown.itemText.text = Options[i].UserValues[ix];
                    Options[i].TextDescription.text = Options[i].ValueDescription;
                }
            }

        }
    }
    /// <summary>
    /// Handler for every toggle click. It flips Toggle, writes "true" or "false" straight to the
    /// ini and sends the option to the backend. It then saves and runs Rerun("dontrerun") to reload
    /// all toggles and rebuild every widget. Tag is "true false" only when RealValues was empty;
    /// otherwise the written description ends in " []".
    /// </summary>
    public void delegateConstructor(int i)
    {
        Debug.Log(Options[i].Name);
        string Tag = null;
        if (Options[i].RealValues.Count == 0)
        {
            Options[i].RealValues.Add("true"); Options[i].RealValues.Add("false");

            Options[i].UserValues.Add("true"); Options[i].UserValues.Add("false");
            Tag = "true false";
        }
        // The click has already moved isOn to the new state, so assigning !Toggle normally matches
        // it and raises no second change event. Toggle then flips to agree.
        Options[i].Tmp.isOn = !Options[i].Toggle;
        Options[i].Toggle = !Options[i].Toggle;
        IniFile ini = new IniFile(LE_GraphicsManager);

        if (Options[i].Toggle)
        {
            Options[i].SelectedValue = "true";
            ini.Set(Options[i].Name, Options[i].SelectedValue, Options[i].ValueDescription + " [" + Tag + "]");
        }
        else
        {
            Options[i].SelectedValue = "false";
            ini.Set(Options[i].Name, Options[i].SelectedValue, Options[i].ValueDescription + " [" + Tag + "]");
        }
        // Without a backend the value is only stored in the ini.
        if (FindObjectOfType<GraphicsPipeLineBackend>())
        {
            FindObjectOfType<GraphicsPipeLineBackend>().MassApply(Options[i]);
        }

        EndTasks(ini);

           // The reload runs after the save, so it reads the value just written.
           Rerun("dontrerun");


    }








    /// <summary>
    /// Replaces any existing listeners with one that ignores the new index and lets
    /// DropdownValueChanged read Dropdown.value. A GraphicsPipeLineInformation component is added
    /// only if the dropdown lacks one, and it is given this component and the option index.
    /// </summary>
    public void SetupDropDownButtons(TMP_Dropdown Dropdown, int i)
    {
        Dropdown.onValueChanged.RemoveAllListeners();
        Dropdown.onValueChanged.AddListener((int a) => { DropdownValueChanged(i, false); });
        if (!Dropdown.GetComponent<GraphicsPipeLineInformation>())
        {
            GraphicsPipeLineInformation Gpi = Dropdown.transform.gameObject.AddComponent<GraphicsPipeLineInformation>();

            Gpi.BackEnd = this;
            Gpi.Number = i;
        }
    }

    /// <summary>
    /// Only IsDropDown options react. A RequiresRestart option opens the confirmation menu whatever
    /// RunDeep is, and stores nothing until confirmed. RunDeep true (from MasterQuality) only
    /// updates SelectedValue. RunDeep false (a user change) saves and calls RunDropdownBackend,
    /// where a MasterQuality change cascades to every option.
    /// </summary>
    void DropdownValueChanged(int i, bool RunDeep)
    {
        if (Options[i].type == MenuInput.IsType.IsDropDown)
        {
            if (Options[i].RequiresRestart)
            {
                AskMenu(i);

            }
            else
            {
                if (RunDeep)
                {
                    Options[i].SelectedValue = Options[i].RealValues[Options[i].Dropdown.value];
                }
                else
                {
                    Options[i].SelectedValue = Options[i].RealValues[Options[i].Dropdown.value];
                    IniFile ini = new IniFile(LE_GraphicsManager);
                    Save(Options[i], ini);
                    EndTasks(ini);
                    RunDropdownBackend(i, true);
                }

            }
        }

    }

    /// <summary>
    /// Writes the chosen display index under the PlayerPrefs key "UnitySelectMonitor" and
    /// re-applies the current size. After two frames it records the new size so FixedUpdate does
    /// not treat it as a user resize. It then refills the items, restores the previous index and
    /// re-enables canrun.
    /// </summary>
    private IEnumerator TargetDisplayHack(int i, int targetDisplay, int screenWidth, int screenHeight)
    {
        Debug.Log("Value Compute");
        // The index is captured before ClearOptions so it can be restored after the items are
        // rebuilt.
        int value = Options[i].Dropdown.value;

        // force multi-monitor rendering

        PlayerPrefs.SetInt("UnitySelectMonitor", targetDisplay);
        Screen.SetResolution(screenWidth, screenHeight, Screen.fullScreen);

        // wait two frames

        yield return 0;
        // Each yield of 0 in a Unity coroutine waits one frame, so the size is read two frames
        // after SetResolution.
        yield return 0;

        // check if new screen size was applied
        screenSize = new Vector2(Screen.width, Screen.height);
        lastScreenSize = screenSize;

        // update dropdown options list

        Options[i].Dropdown.ClearOptions();
        foreach (string UserValue in Options[i].UserValues)
        {
            TMP_Dropdown.OptionData AllowedDropDownSubValue = new TMP_Dropdown.OptionData(UserValue);
            if (!Options[i].Dropdown.options.Contains(AllowedDropDownSubValue))
            {
                Options[i].Dropdown.options.Add(AllowedDropDownSubValue);
            }
        }

        Options[i].Dropdown.value = value;
        Options[i].Dropdown.RefreshShownValue();
        canrun = true;
    }

    /// <summary>
    /// User changes to a dynamic dropdown go through SetupDynamicValue with "AcceptNewValue", so
    /// the restart confirmation applies to them. Existing listeners are removed first.
    /// </summary>
    public void SetupDynamic(TMP_Dropdown Dropdown, int i)
    {
        Dropdown.onValueChanged.RemoveAllListeners();
        Dropdown.onValueChanged.AddListener((int a) => { SetupDynamicValue(i, "AcceptNewValue"); });
        
    }


    /// <summary>
    /// The caller passes the FakeResolution index, so i and QuestionResolution name the same entry.
    /// Applies Rez with a fullscreen flag derived from the current mode, then waits two frames and
    /// records the resulting size. It rebuilds the value lists and Resolutions from
    /// Screen.resolutions plus the current size, restores the index and re-enables canrun.
    /// </summary>
    private IEnumerator ResolutionResolver(int i)
    {
        bool Fullscreen = Screen.fullScreen;
        // Captured before anything changes so the selection survives the rebuild.
        int value = Options[QuestionResolution].Dropdown.value;
        // Exclusive fullscreen and fullscreen window pass true; maximized and windowed pass false.
        // Any other mode is switched to Windowed first and keeps Screen.fullScreen as the flag.
        if (Screen.fullScreenMode == FullScreenMode.ExclusiveFullScreen)
        {
            Fullscreen = true;
            Screen.SetResolution(Rez.width, Rez.height, Fullscreen, Rez.refreshRate);
        }

        else if (Screen.fullScreenMode == FullScreenMode.FullScreenWindow)
        {
            Fullscreen = true;

            Screen.SetResolution(Rez.width, Rez.height, Fullscreen, Rez.refreshRate);
        }

        else if (Screen.fullScreenMode == FullScreenMode.MaximizedWindow)
        {
            Fullscreen = false;

            Screen.SetResolution(Rez.width, Rez.height, Fullscreen, Rez.refreshRate);
        }
        else if (Screen.fullScreenMode == FullScreenMode.Windowed)
        {
            Fullscreen = false;
            Screen.SetResolution(Rez.width, Rez.height, Fullscreen, Rez.refreshRate);
        }
        else
        {
            Screen.fullScreenMode = FullScreenMode.Windowed;
            Screen.SetResolution(Rez.width, Rez.height, Fullscreen, Rez.refreshRate);
        }

        yield return 0;
        yield return 0;
        // check if new screen size was applied
        screenSize = new Vector2(Screen.width, Screen.height);
        // Recording the applied size here stops FixedUpdate from treating this change as a user
        // resize once canrun is back on.
        lastScreenSize = screenSize;

        Options[i].RealValues.Clear();
        Options[i].UserValues.Clear();
        Resolutions.Clear();
        foreach (Resolution Rez in Screen.resolutions)
        {

            // De-duplicated by "WxH" text, the same way IsDynamic builds the list.
            if (!Options[i].RealValues.Contains(Rez.width + "x" + Rez.height))
            {

                Resolutions.Add(Rez);
                Options[i].RealValues.Capacity++;
                Options[i].UserValues.Capacity++;
                Options[i].RealValues.Add(Rez.width + "x" + Rez.height);
                Options[i].UserValues.Add(Rez.width + "x" + Rez.height);
            }

        }

        // If the applied size is not a listed mode, it is appended so the dropdown can still show
        // it.
        if (!Options[i].UserValues.Contains(Screen.width + "x" + Screen.height))
        {

            Options[i].RealValues.Add(Screen.width + "x" + Screen.height);
            Options[i].UserValues.Add(Screen.width + "x" + Screen.height);
            ResolutionMadeUp.height = Screen.height;
            ResolutionMadeUp.width = Screen.width;
            if (!Resolutions.Contains(ResolutionMadeUp))
            {
                Resolutions.Add(ResolutionMadeUp);

            }

        }

        Options[QuestionResolution].Dropdown.ClearOptions();
        foreach (string UserValue in Options[QuestionResolution].UserValues)
        {
            TMP_Dropdown.OptionData AllowedDropDownSubValue = new TMP_Dropdown.OptionData(UserValue);
            if (!Options[QuestionResolution].Dropdown.options.Contains(AllowedDropDownSubValue))
            {
                Options[QuestionResolution].Dropdown.options.Add(AllowedDropDownSubValue);
            }
        }



        // Restores the index captured before the resolution change.
        Options[QuestionResolution].Dropdown.value = value;
        Options[QuestionResolution].Dropdown.RefreshShownValue();
        canrun = true;
    }

    /// <summary>
    /// Applies a dynamic option. "LoadAll" takes the saved value from the ini, while
    /// "AcceptNewValue" takes the dropdown's current index. Each known name then selects its entry
    /// and applies or records the choice. The option is saved at the end. Options that are not
    /// IsDynamic are ignored.
    /// </summary>
    public void DynamicRunCore(int i, string Input)
    {
        if (Options[i].type == MenuInput.IsType.IsDynamic)
        {
            IniFile ini = new IniFile(LE_GraphicsManager);

            if (Input == "LoadAll")
            {
                Options[i].SelectedValue = ReadDynamic(ini, Options[i]);
            }
            if (Input == "AcceptNewValue")
            {
                Options[i].SelectedValue = Options[i].RealValues[Options[i].Dropdown.value];
            }
            if (Options[i].TextDescription)
            {
                Options[i].TextDescription.name = Options[i].ValueDescription;
            }
            if (Options[i].Dropdown)
            {
                Options[i].Dropdown.name = Options[i].ValueDescription;
            }

            // Rebuilds the resolution lists as in IsDynamic. On "LoadAll" the last entry is
            // selected first, and a matching saved value overrides that. Rez is then taken from
            // Resolutions at the selected index.
            if (Options[i].Name == "FakeResolution")

            {
                Options[i].RealValues.Clear();
                Options[i].UserValues.Clear();
                Resolutions.Clear();
                foreach (Resolution Rez in Screen.resolutions)
                {

                    if (!Options[i].RealValues.Contains(Rez.width + "x" + Rez.height))
                    {
                        Resolutions.Add(Rez);
                        Options[i].RealValues.Capacity++;
                        Options[i].UserValues.Capacity++;
                        Options[i].RealValues.Add(Rez.width + "x" + Rez.height);
                        Options[i].UserValues.Add(Rez.width + "x" + Rez.height);
                    }

                }

                if (!Options[i].UserValues.Contains(Screen.width + "x" + Screen.height))
                {
                    Options[i].RealValues.Add(Screen.width + "x" + Screen.height);
                    Options[i].UserValues.Add(Screen.width + "x" + Screen.height);
                    ResolutionMadeUp.height = Screen.height;
                    ResolutionMadeUp.width = Screen.width;
                    if (!Resolutions.Contains(ResolutionMadeUp))
                    {
                        Resolutions.Add(ResolutionMadeUp);

                    }

                }
                if (Input == "LoadAll")
                {
                    // Preselects the last entry, which is the current window size when it had to
                    // be appended. The loop below moves the selection if the saved value matches.
                    Options[i].Dropdown.value = Options[i].RealValues.Count-1;
                    Options[QuestionResolution].Dropdown.RefreshShownValue();
                    Options[i].Dropdown.captionText.text = Options[i].UserValues[Options[i].UserValues.Count - 1];
                    Options[i].Dropdown.itemText.text = Options[i].UserValues[Options[i].RealValues.Count - 1];
                    Options[i].TextDescription.text = Options[i].ValueDescription;
                }

                for (int ix = 0; ix < Options[i].RealValues.Count; ix++)
                {
                    if (Options[i].SelectedValue == Options[i].RealValues[ix])
                    {
                        Options[i].Dropdown.value = ix;
                        Options[QuestionResolution].Dropdown.RefreshShownValue();
                        Options[i].Dropdown.captionText.text = Options[i].UserValues[ix];
                        Options[i].Dropdown.itemText.text = Options[i].UserValues[ix];
                        Options[i].TextDescription.text = Options[i].ValueDescription;
                    }
                }



                ResolutionHeight = Resolutions[Options[i].Dropdown.value].height;
                ResolutionWidth = Resolutions[Options[i].Dropdown.value].width;
                Rez.height = ResolutionHeight;
                Rez.width = ResolutionWidth;

                // IgnoreMePlz is true when this call was triggered by the resize handler changing
                // the dropdown. In that case only the captions refresh, because the size is
                // already applied. Otherwise canrun is cleared and ResolutionResolver applies Rez.
                if (IgnoreMePlz)
                {
                    Options[QuestionResolution].Dropdown.captionText.text = Options[QuestionResolution].UserValues[Options[QuestionResolution].Dropdown.value];
                    Options[QuestionResolution].Dropdown.itemText.text = Options[QuestionResolution].UserValues[Options[QuestionResolution].Dropdown.value];
                    Options[QuestionResolution].Dropdown.RefreshShownValue();
                    Options[QuestionResolution].Dropdown.enabled = false;
                    Options[QuestionResolution].Dropdown.enabled = true;
                    IgnoreMePlz = false;
                }
                else
                {
                    Options[QuestionResolution].Dropdown.captionText.text = Options[QuestionResolution].UserValues[Options[QuestionResolution].Dropdown.value];
                    Options[QuestionResolution].Dropdown.itemText.text = Options[QuestionResolution].UserValues[Options[QuestionResolution].Dropdown.value];
                    Options[QuestionResolution].Dropdown.RefreshShownValue();
                    Options[QuestionResolution].Dropdown.enabled = false;
                    Options[QuestionResolution].Dropdown.enabled = true;
                    canrun = false;
                    StartCoroutine(ResolutionResolver(i));
                }


                // Width and height are also stored under their own keys. The description adds the
                // first and last resolution texts, for example " 640x480 1920x1080" after
                // ValueDescription.
                ini.Set("ResolutionHeight", Rez.height.ToString(), Options[i].ValueDescription + " " + Options[i].RealValues[0] + " " + Options[i].RealValues[Options[i].RealValues.Count - 1]);

                ini.Set("ResolutionWidth", Rez.width.ToString(), Options[i].ValueDescription + " " + Options[i].RealValues[0] + " " + Options[i].RealValues[Options[i].RealValues.Count - 1]);
                // Reselects the entry matching Rez so the index agrees with the size being
                // applied.
                string win = Rez.width + "x" + Rez.height;
                for (int ix = 0; ix < Options[i].RealValues.Count; ix++)
                {
                    if (win == Options[i].RealValues[ix])
                    {
                        Options[i].Dropdown.value = ix;
                        Options[QuestionResolution].Dropdown.RefreshShownValue();
                        Options[i].Dropdown.captionText.text = Options[i].UserValues[ix];
                        Options[i].Dropdown.itemText.text = Options[i].UserValues[ix];
                        Options[i].TextDescription.text = Options[i].ValueDescription;
                    }
                }
            }

            // Selects the saved mode, then derives SelectedValue again from the dropdown index. An
            // out-of-range index falls back to the last entry, "Windowed", and a null ValueDefault
            // takes the first entry. The result is applied to Screen.fullScreenMode; unrecognised
            // text leaves the mode as it was.
            if (Options[i].Name == "ScreenMode")
            {
                for (int ix = 0; ix < Options[i].RealValues.Count; ix++)
                {
                    if (Options[i].SelectedValue == Options[i].RealValues[ix])
                    {
                        Options[i].Dropdown.value = ix;
                        Options[QuestionResolution].Dropdown.RefreshShownValue();
                        Options[i].Dropdown.captionText.text = Options[i].UserValues[ix];
                        Options[i].Dropdown.itemText.text = Options[i].UserValues[ix];
                        Options[i].TextDescription.text = Options[i].ValueDescription;
                    }
                }

                if (Options[i].ValueDefault != null)
                {                    
                    try
                    {
                        Options[i].SelectedValue = Options[i].RealValues[Options[i].Dropdown.value];
                    }
                    catch
                    {
                        Options[i].SelectedValue = Options[i].RealValues[Options[i].RealValues.Count - 1];
                    }
                }
                else
                {
                    Options[i].SelectedValue = Options[i].RealValues[0];
                }

                if (Options[i].SelectedValue == "ExclusiveFullScreen")
                {
                    Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
                }
                if (Options[i].SelectedValue == "MaximizedWindow")
                {
                    Screen.fullScreenMode = FullScreenMode.MaximizedWindow;
                }
                if (Options[i].SelectedValue == "Windowed")
                {
                    Screen.fullScreenMode = FullScreenMode.Windowed;
                }
            }
            // Selects the saved device name, then derives SelectedValue again from the index. An
            // out-of-range index falls back to the running device's name. A matching name is
            // written to the ini. This method records the choice but does not switch the running
            // graphics device.
            if (Options[i].Name == "API")
            {

                for (int ix = 0; ix < Options[i].RealValues.Count; ix++)
                {
                    if (Options[i].SelectedValue == Options[i].RealValues[ix])
                    {
                        Options[i].Dropdown.value = ix;
                        Options[QuestionResolution].Dropdown.RefreshShownValue();
                        Options[i].Dropdown.captionText.text = Options[i].UserValues[ix];
                        Options[i].Dropdown.itemText.text = Options[i].UserValues[ix];
                        Options[i].TextDescription.text = Options[i].ValueDescription;
                    }
                }

                if (Options[i].ValueDefault != null)
                {
                    try
                    {
                        Debug.Log(Options[i].Dropdown.value + Options[i].RealValues.Count);
                        Options[i].SelectedValue = Options[i].RealValues[Options[i].Dropdown.value];
                    }
                    catch
                    {
                        Options[i].SelectedValue = SystemInfo.graphicsDeviceType.ToString();
                    }

                }
                else
                {
                    Options[i].SelectedValue = Options[i].RealValues[0];
                }
                if (Options[i].SelectedValue == GraphicsDeviceType.Vulkan.ToString())
                {
                    ini.Set(Options[i].Name, GraphicsDeviceType.Vulkan.ToString(), Options[i].ValueDescription + " [" + GraphicsDeviceType.Vulkan + "]");
                }
                if (Options[i].SelectedValue == GraphicsDeviceType.Direct3D12.ToString())
                {
                    ini.Set(Options[i].Name, GraphicsDeviceType.Direct3D12.ToString(), Options[i].ValueDescription + " [" + GraphicsDeviceType.Direct3D12 + "]");
                }
                if (Options[i].SelectedValue == GraphicsDeviceType.Direct3D11.ToString())
                {
                    ini.Set(Options[i].Name, GraphicsDeviceType.Direct3D11.ToString(), Options[i].ValueDescription + " [" + GraphicsDeviceType.Direct3D11 + "]");
                }
                if (Options[i].SelectedValue == GraphicsDeviceType.OpenGLCore.ToString())
                {
                    ini.Set(Options[i].Name, GraphicsDeviceType.OpenGLCore.ToString(), Options[i].ValueDescription + " [" + GraphicsDeviceType.OpenGLCore + "]");
                }
            }

            // Rebuilds the display list from Display.displays, selects the saved index and starts
            // TargetDisplayHack with that index and the current size. canrun is not cleared here,
            // but the coroutine sets it true when it finishes.
            if (Options[i].Name == "Monitor")
            {
                Options[i].RealValues.Clear();
                Options[i].UserValues.Clear();
                for (int x = 0; x < Display.displays.Length; x++)
                {
                    Options[i].RealValues.Capacity++;
                    Options[i].UserValues.Capacity++;
                    Options[i].RealValues.Add(x.ToString());
                    Options[i].UserValues.Add(x.ToString());
                }
                for (int ix = 0; ix < Options[i].RealValues.Count; ix++)
                {
                    if (Options[i].SelectedValue == Options[i].RealValues[ix])
                    {
                        Options[i].Dropdown.value = ix;
                        Options[QuestionResolution].Dropdown.RefreshShownValue();
                        Options[i].Dropdown.captionText.text = Options[i].UserValues[ix];
                        Options[i].Dropdown.itemText.text = Options[i].UserValues[ix];
                        Options[i].TextDescription.text = Options[i].ValueDescription;
                    }
                }

                StartCoroutine(TargetDisplayHack(i, Options[i].Dropdown.value, Screen.width, Screen.height));
            }

            // Every dynamic path ends by saving the option under its own name, with its value list
            // in the description.
            Save(Options[i], ini);
            EndTasks(ini);
           
        }

    }
    /// <summary>
    /// With RequiresRestart, a user change ("AcceptNewValue") only opens the menu. Confirming
    /// applies the change through DynamicRunCore and asks the backend to restart; cancelling only
    /// hides the menu, so the dropdown keeps the new item while the stored value is unchanged. A
    /// "LoadAll" call on such an option does nothing. Options without the flag are applied at once.
    /// </summary>
    void SetupDynamicValue(int i, string Check)
    {
        if (Options[i].RequiresRestart)
        {
            if (Check == "AcceptNewValue")
            {
                RestartMenu.SetActive(true);
                // Listeners are replaced each time, so only the most recent pending change is
                // applied on confirmation.
                RestartTrue.onClick.RemoveAllListeners();
                RestartTrue.onClick.AddListener(() =>
                {
                    DynamicRunCore(i, Check);
                    if (FindObjectOfType<GraphicsPipeLineBackend>())
                    {
                        FindObjectOfType<GraphicsPipeLineBackend>().RestartGame();
                    }


                });
                RestartFalse.onClick.RemoveAllListeners();
                RestartFalse.onClick.AddListener(() =>
                {
                    CancelOptionChange();
                });
            }
        }
        else
        {
            DynamicRunCore(i, Check);
        }

    }
    /// <summary>
    /// Only hides the confirmation menu; no option value is touched.
    /// </summary>
    public void CancelOptionChange()
    {
        RestartMenu.SetActive(false);
    }
    /// <summary>
    /// Opens the confirmation menu for a dropdown. Confirming calls RestartGame(i), which stores
    /// the dropdown's current index and restarts through the backend. Cancelling only hides the
    /// menu.
    /// </summary>
    public void AskMenu(int i)
    {
        RestartMenu.SetActive(true);
        RestartTrue.onClick.RemoveAllListeners();
        RestartTrue.onClick.AddListener(() =>
        {
            RestartGame(i);
        });
        RestartFalse.onClick.RemoveAllListeners();
        RestartFalse.onClick.AddListener(() =>
        {
            CancelOptionChange();
        });
    }
    /// <summary>
    /// Same as the user path of DropdownValueChanged but without the RequiresRestart check. It is
    /// reached only after the user has confirmed the restart.
    /// </summary>
    public void DropDownRequester(int i)
    {
        Options[i].SelectedValue = Options[i].RealValues[Options[i].Dropdown.value];
        IniFile ini = new IniFile(LE_GraphicsManager);
        Save(Options[i], ini);
        EndTasks(ini);
        RunDropdownBackend(i, true);
    }

    /// <summary>
    /// Stores and applies the option before asking the backend to restart, so the ini holds the new
    /// value at restart.
    /// </summary>
    public void RestartGame(int i)
    {
        DropDownRequester(i);



        if (FindObjectOfType<GraphicsPipeLineBackend>())
        {
            FindObjectOfType<GraphicsPipeLineBackend>().RestartGame();
        }


    }

    #region Backend_Connect_Frontend
    /// <summary>
    /// ControlFloat10 dropdowns are stored at ten times their value and scaled back here; for
    /// example, a stored "5" returns "0.5". Empty text stays "". Every other option returns the raw
    /// stored text, or "" when nothing was saved.
    /// </summary>
    public string Read(IniFile ini, MenuInput Option)
    {
        if (Option.ParseController == MenuInput.ItemParse.ControlFloat10)
        {
            if (Option.type == MenuInput.IsType.IsDropDown)
            {
                string SavedValue = ini.Get(Option.Name, "");

                if (SavedValue != "")
                {
                    float value = float.Parse(SavedValue);
                    value = value / 10f;
                    return value.ToString();

                }
                else
                {
                    return "";
                }
            }

        }
        return ini.Get(Option.Name, "");

    }

    //Frontend Only Nothing is sent to backend
    public string ReadDynamic(IniFile ini, MenuInput Option)
    {
        
        // Passes "" as the fallback argument, and callers treat "" as no saved value.
        return ini.Get(Option.Name, "");
        

    }
    /// <summary>
    /// Writes the selected value of the option into the ini file,
    /// together with a description listing the allowed values.
    /// </summary>
    public void Save(MenuInput Option, IniFile ini)
    {
        string Tag = null;
        if (Option.type == MenuInput.IsType.IsToggle)
        {
            if (Option.RealValues.Count == 0)
            {
                Option.RealValues.Add("true"); Option.RealValues.Add("false");
                Tag = "true false";
            }
            ini.Set(Option.Name, Option.SelectedValue, Option.ValueDescription + " [" + Tag + "]");

        }
        if (Option.type == MenuInput.IsType.IsDropDown || Option.type == MenuInput.IsType.IsDynamic)
        {
            if (Option.type == MenuInput.IsType.IsDropDown)
            {
                if (Option.ParseController == MenuInput.ItemParse.ControlFloat10)
                {
                    foreach (string Value in Option.RealValues)
                    {
                        Tag = Tag + " " + float.Parse(Value) * 10f;
                    }
                    if (Option.SelectedValue != "" && Option.SelectedValue != null)
                    {
                        float value = float.Parse(Option.SelectedValue);
                        value = value * 10f;
                        ini.Set(Option.Name, value, Option.ValueDescription + " [" + Tag + "]");

                    }
                    else
                    {
                        ini.Set(Option.Name, "", Option.ValueDescription + " [" + Tag + "]");

                    }
                }
                else
                {
                    foreach (string Value in Option.RealValues)
                    {
                        Tag = Tag + " " + Value;
                    }
                    if (Option.SelectedValue != "" && Option.SelectedValue != null)
                    {

                        ini.Set(Option.Name, Option.SelectedValue, Option.ValueDescription + " [" + Tag + "]");

                    }
                    else
                    {
                        ini.Set(Option.Name, "", Option.ValueDescription + " [" + Tag + "]");

                    }
                }
            }

            if (Option.type == MenuInput.IsType.IsDynamic)
            {
                foreach (string Value in Option.RealValues)
                {
                    Tag = Tag + " " + Value;
                }

                ini.Set(Option.Name, Option.SelectedValue, Option.ValueDescription + " [" + Tag + "]");
            }
        }

    }

    /// <summary>
    /// Every change path ends here. Nothing set on an IniFile instance is persisted until this is
    /// called.
    /// </summary>
    public void EndTasks(IniFile ini)
    {
        ini.Save(LE_GraphicsManager);
    }
    #endregion

    #region BackEnd

    /// <summary>
    /// Called from Start and on every non-additive scene load. It does nothing when no backend
    /// exists.
    /// </summary>
    public void PrepareBackend()
    {
        if (FindObjectOfType<GraphicsPipeLineBackend>())
        {
            FindObjectOfType<GraphicsPipeLineBackend>().Prepare();
        }
    }


    /// <summary>
    /// For a MasterQuality change with runme true, MasterQuality runs first. Then every option with
    /// an empty SelectedValue takes its platform default, and every option, of any type, is sent to
    /// MassApply. Any other call sends only option i. OnSceneLoaded passes false, so the master
    /// cascade is skipped there.
    /// </summary>
    public void RunDropdownBackend(int i, bool runme)
    {
        if (Options[i].Name == "MasterQuality" && runme != false)
        {
            MasterQuality();
            foreach (MenuInput Option in Options)
            {
                for (int k = 0; k < Option.PlatFormDefaultDropDowns.Count; k++)
                {
                    // Platform defaults fill only values that are still empty, with the last
                    // matching entry winning. A value the user already chose is kept.
                    if (Option.PlatFormDefaultDropDowns[k].Platform == Application.platform && Option.SelectedValue == "")
                    {
                        if (Option.PlatFormDefaultDropDowns[k].GraphicsVendor.ToString().Contains(SystemInfo.graphicsDeviceVendor))
                        {
                            Option.ValueDefault = Option.PlatFormDefaultDropDowns[k].DefaultValue;
                            Option.SelectedValue = Option.PlatFormDefaultDropDowns[k].DefaultValue;
                        }

                        if (Option.PlatFormDefaultDropDowns[k].GraphicsVendor == MenuInput.GraphicsVendor.ALL)
                        {
                            Option.ValueDefault = Option.PlatFormDefaultDropDowns[k].DefaultValue;
                            Option.SelectedValue = Option.PlatFormDefaultDropDowns[k].DefaultValue;
                        }
                    }

                }

                if (DebugLogger)
                {
                    Debug.Log("sent update : " + Option.Name + " :" + Option.SelectedValue);
                }
                if (FindObjectOfType<GraphicsPipeLineBackend>())
                {
                    FindObjectOfType<GraphicsPipeLineBackend>().MassApply(Option);

                }
            }

        }
        else
        {
            if (DebugLogger)
            {
                Debug.Log("sent update : " + Options[i].Name + " :" + Options[i].SelectedValue);
            }
            if (FindObjectOfType<GraphicsPipeLineBackend>())
            {
                FindObjectOfType<GraphicsPipeLineBackend>().MassApply(Options[i]);

            }
        }
    }



    /// <summary>
    /// Additive loads are ignored, and so is a scene named "Between". Any other scene load prepares
    /// the backend again and sends every option individually.
    /// </summary>
    public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (mode == LoadSceneMode.Additive)
        {
            return;
        }
        // The Unity truth test makes a call arriving after this component was destroyed return
        // without work.
        if (this)
        {
            if (this.enabled)
            {
                if (scene.name != "Between")
                {
                    PrepareBackend();
                    for (int k = 0; k < Options.Count; k++)
                    {
                        RunDropdownBackend(k, false);
                    }
                }
            }
        }

    }
    #endregion

    /// <summary>
    /// Gate for FixedUpdate's resize detection. It is cleared while a resize or ResolutionResolver
    /// is in progress and set again when each finishes.
    /// </summary>
    bool canrun = false;
    // state of last frame
    Vector2 lastScreenSize;
    // current state
    Vector2 screenSize;
    /// <summary>
    /// Polls the window size at the fixed timestep. A change seen while canrun is true clears
    /// canrun, runs the handler and records the size. The handler sets canrun again, so each change
    /// is handled once.
    /// </summary>
    void FixedUpdate()
    {

        // state of current frame
        screenSize = new Vector2(Screen.width, Screen.height);

        // state has changed
        if (lastScreenSize != screenSize && canrun == true)
        {
            canrun = false;

            Instants_ScreenSizeChangeEvent(Screen.width, Screen.height);

            lastScreenSize = screenSize;


        }



    }

    /// <summary>
    /// Adds the new size as a FakeResolution value when it is missing and records it in oldvalue.
    /// IgnoreMePlz is set so the dropdown changes below reach DynamicRunCore without applying the
    /// size a second time. The items are then refilled and the index is moved to the end of the
    /// list.
    /// </summary>
    private void Instants_ScreenSizeChangeEvent(int Width, int Height)
    {

        if (Options[QuestionResolution].ValueDescription != null && Options[QuestionResolution].TextDescription != null)
        {

            Options[QuestionResolution].TextDescription.text = Options[QuestionResolution].ValueDescription;
            Options[QuestionResolution].TextDescription.name = Options[QuestionResolution].ValueDescription;
            Options[QuestionResolution].Dropdown.name = Options[QuestionResolution].ValueDescription;

            if (!Options[QuestionResolution].RealValues.Contains(Width + "x" + Height))

            {
                // When oldvalue is set, entries equal to the new size text are removed before it
                // is appended, so that text is not listed twice.
                if (oldvalue != null)
                {
                    Options[QuestionResolution].UserValues.Remove(Width + "x" + Height);
                    Options[QuestionResolution].RealValues.Remove(Width + "x" + Height);
                }


                Options[QuestionResolution].RealValues.Add(Width + "x" + Height);
                Options[QuestionResolution].UserValues.Add(Width + "x" + Height);

                oldvalue = Width + "x" + Height;

            }

            IgnoreMePlz = true;
            // Setting the value raises the dropdown's change event, which runs SetupDynamicValue
            // and DynamicRunCore; the IgnoreMePlz flag set just above steers that call.
            Options[QuestionResolution].Dropdown.value = -1;
            Options[QuestionResolution].Dropdown.RefreshShownValue();

            IgnoreMePlz = true;
            Options[QuestionResolution].Dropdown.ClearOptions();
            foreach (string UserValue in Options[QuestionResolution].UserValues)
            {
                TMP_Dropdown.OptionData AllowedDropDownSubValue = new TMP_Dropdown.OptionData(UserValue);
                if (!Options[QuestionResolution].Dropdown.options.Contains(AllowedDropDownSubValue))
                {
                    Options[QuestionResolution].Dropdown.options.Add(AllowedDropDownSubValue);
                }
            }

            // Count is one past the last index, and the appended size is the last entry.
            Options[QuestionResolution].Dropdown.value = Options[QuestionResolution].RealValues.Count;
        }
        canrun = true;
    }

    /// <summary>
    /// Last size text appended by the resize handler; null until the first resize.
    /// </summary>
    string oldvalue;
    /// <summary>
    /// Set by the resize handler so the next DynamicRunCore pass for FakeResolution only refreshes
    /// captions. DynamicRunCore clears it.
    /// </summary>
    public bool IgnoreMePlz = false;
    public void Synctext(int Value)
    {
    }

}
