/*
 * Describes one graphics menu option for the Unity inspector: its kind, the UI control it drives,
 * the value lists it can take, and per-platform defaults. Odin Inspector attributes decide which
 * fields appear, calling the predicate methods below by name. Each predicate returns true when the
 * field should be hidden, so most return false for the type whose fields they reveal. The
 * constructor copies every argument into the matching field, and the remaining fields keep their
 * declared defaults.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MenuInput
{
    
    public enum IsType

    { IsToggle, IsDropDown, IsDynamic, IsDisabled }
    public enum MasterController
    {
VeryLow, Low, Medium, High, Ultra, VeryHigh
    }
    public enum ItemParse

    { intValue, stringValue, ControlFloat10 }

    public enum MQD
    { Disabled, values0_5 }

    public enum GraphicsVendor
    { NVIDIA, ATI, INTEL, ALL }

    [GUIColor(71f, 71f, 71f, 1f)] [Required] [BoxGroup("Graphics Option")] [LabelText("Name")]
    public string Name;

    /// <summary>
    /// Hidden only for the IsDisabled type.
    /// </summary>
    [HideIf("IsDisabled")]
    [GUIColor(71f, 71f, 71f, 1f)] [BoxGroup("Graphics Option")]
    public string ValueDescription;

    [GUIColor(71f, 71f, 71f, 1f)] [BoxGroup("Graphics Option")] [EnumToggleButtons]
    public IsType type;

    /// <summary>
    /// IsDropDown() is true for IsToggle and IsDisabled, so this label shows only for IsDropDown
    /// and IsDynamic options.
    /// </summary>
    [HideIf("IsDropDown")]
    [GUIColor(71f, 71f, 71f, 1f)] [BoxGroup("Graphics Option")]
    public TextMeshProUGUI TextDescription;

    [HideIf("IsDropDown", (object)true)]
    [GUIColor(71f, 71f, 71f, 1f)] [BoxGroup("Graphics Option")]
    public TMP_Dropdown Dropdown;


    /// <summary>
    /// IsToggle() returns false only for IsToggle, so the Toggle control shows only for toggle
    /// options.
    /// </summary>
    [HideIf("IsToggle")]
    [GUIColor(71f, 71f, 71f, 1f)] [BoxGroup("Graphics Option")]
    public Toggle Tmp;

    [GUIColor(71f, 71f, 71f, 1f)]
    public bool AdvancedOptionDropDowns;

    /// <summary>
    /// Shown only when type is IsDropDown and AdvancedOptionDropDowns is set; the toggle list below
    /// follows the same rule for IsToggle.
    /// </summary>
    [HideIf("IsDropDownandadvanceddropdown")] [GUIColor(71f, 71f, 71f, 1f)]
    public List<PlatFormDefaultDropDown> PlatFormDefaultDropDowns = new List<PlatFormDefaultDropDown>();
    [HideIf("IsToggleandadvanceddropdown")] [GUIColor(71f, 71f, 71f, 1f)]
    public List<PlatFormDefaultToggle> PlatFormDefaultToggles = new List<PlatFormDefaultToggle>();


    /// <summary>
    /// IsMasterQuality() is true for every type except IsDropDown, so this and ParseController
    /// appear only on dropdown options.
    /// </summary>
    [GUIColor(71f, 71f, 71f, 1f)] [HideIf("IsMasterQuality")] [EnumToggleButtons]
    public MQD MasterQualityDefault;

    [GUIColor(71f, 71f, 71f, 1f)] [HideIf("IsMasterQuality")] [EnumToggleButtons]
    public ItemParse ParseController;


    /// <summary>
    /// The inspector offers the entries of RealValues as the choices for this field; "none" stays
    /// until one is picked.
    /// </summary>
    [GUIColor(71f, 71f, 71f, 1f)] [BoxGroup("Graphics Option")] [HideIf("IsDisabled")] [ValueDropdown("RealValues")] [HideIf("IsDropDown")]
    public string ValueDefault = "none";

    /// <summary>
    /// Visible only in play mode.
    /// </summary>
    [GUIColor(71f, 71f, 71f, 1f)] [HideInEditorMode]
    public string SelectedValue;

    [GUIColor(71f, 71f, 71f, 1f)] [Required]  [HideIf("IsDropDown")] [HorizontalGroup("Values")]
    public List<string> RealValues = new List<string>();

    [GUIColor(71f, 71f, 71f, 1f)] [Required]  [HideIf("IsDropDown")] [HorizontalGroup("Values")]
    public List<string> UserValues = new List<string>();

    [GUIColor(71f, 71f, 71f, 1f)] [HideIf("IsToggle")] [HorizontalGroup("Toggles")]
    public bool Toggle;

    /// <summary>
    /// AdvancedItem() is true when AdvancedOptionDropDowns is off, so this, RequiresRestart and
    /// Explaination show only when it is on.
    /// </summary>
    [GUIColor(71f, 71f, 71f, 1f)] [HideIf("AdvancedItem")] [HorizontalGroup("Toggles")]
    public bool IsAvancedMenu;


    [GUIColor(71f, 71f, 71f, 1f)] [HorizontalGroup("Toggles")] [HideIf("AdvancedItem")]
    public bool RequiresRestart;

    [GUIColor(71f, 71f, 71f, 1f)] [HideIf("AdvancedItem")]
    public string Explaination;

    /// <summary>
    /// Returns the inverse of its name: false for IsDropDown or IsDynamic, true for IsToggle or
    /// IsDisabled.
    /// </summary>
    public bool IsDropDown()
    {
        if (type == IsType.IsDropDown || type == IsType.IsDynamic)
        {
            return false;
        }


        return true;
    }
    /// <summary>
    /// False only when both conditions hold; for example, an IsDropDown option without
    /// AdvancedOptionDropDowns returns true and keeps the list hidden.
    /// </summary>
    public bool IsDropDownandadvanceddropdown()
    {
       
        if (type == IsType.IsDropDown && AdvancedOptionDropDowns)
        {
          
            return false;
        }


        return true;
    }

 
    public bool IsToggleandadvanceddropdown()
    {

        if (type == IsType.IsToggle && AdvancedOptionDropDowns)
        {

            return false;
        }


        return true;
    }

    /// <summary>
    /// True only for the IsDynamic type.
    /// </summary>
    public bool IsDynamic()
    {
        if (type == IsType.IsDynamic)
        {
            return true;
        }


        return false;
    }

    public bool IsMasterQuality()
    {
        if (type == IsType.IsDynamic || type == IsType.IsDisabled || type == IsType.IsToggle)
        {
            return true;
        }

        return false;
    }

    public bool IsToggle()
    {
        if (type == IsType.IsToggle)
        {
            return false;
        }

        return true;
    }

    public bool IsDisabled()
    {
        if (type == IsType.IsDisabled)
        {
            return true;
        }

        return false;
    }

    public bool AdvancedItem()
    {
        return !AdvancedOptionDropDowns;
    }

    /// <summary>
    /// AdvancedOptionDropDowns, ParseController and IsAvancedMenu are not parameters, so they stay
    /// false, intValue and false.
    /// </summary>
    public MenuInput(string Name, IsType type, TMP_Dropdown Dropdown, TextMeshProUGUI TextDescription,
        string ValueDefault, Toggle Tmp,
        List<string> UserValues,List<string> RealValues, 
        string ValueDescription, List<PlatFormDefaultToggle> PlatFormDefaultToggle, List<PlatFormDefaultDropDown> PlatFormDefaultDropDown, string SelectedValue, MQD MasterQualityDefault, bool RequiresRestart,bool Toggle,
        string Explaination
        )
    {
        this.Dropdown = Dropdown;
        this.TextDescription = TextDescription;
        this.ValueDefault = ValueDefault;
        this.RealValues = RealValues;
        // This reads RealValues.Capacity, so RealValues must not be null or construction throws
        // NullReferenceException. The capacity is set on the list from the field initializer,
        // which the next line then replaces.
        this.UserValues.Capacity = RealValues.Capacity;
        this.UserValues = UserValues;
        this.Name = Name;
        this.ValueDescription = ValueDescription;
        this.type = type;
        this.Tmp = Tmp;
        this.Toggle = Toggle;
        this.PlatFormDefaultToggles = PlatFormDefaultToggle;
        this.PlatFormDefaultDropDowns = PlatFormDefaultDropDown;
        this.SelectedValue = SelectedValue;
        this.MasterQualityDefault = MasterQualityDefault;
        this.RequiresRestart = RequiresRestart;
        this.Explaination = Explaination;
    }
    /// <summary>
    /// Gives a toggle default for one runtime platform and graphics vendor pair.
    /// </summary>
    [Serializable]
    public class PlatFormDefaultToggle
    {
        public RuntimePlatform Platform;
        public GraphicsVendor GraphicsVendor;
        public bool Toggle;
    }
    /// <summary>
    /// Gives a default value for one runtime platform and graphics vendor pair on a dropdown
    /// option.
    /// </summary>
    [Serializable]
    public class PlatFormDefaultDropDown
    {
        public RuntimePlatform Platform;
        public GraphicsVendor GraphicsVendor;
        public string DefaultValue;
    }
}
