// Stand-in of Unity's Post Processing Stack v2 (UnityEngine.Rendering.PostProcessing): a volume's
// profile of effect settings and the camera's layer, holding the values that the menu sets.
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public class ParameterOverride<T>
    {
        public T value;
    }

    public class BoolParameter : ParameterOverride<bool>
    {
    }

    public class FloatParameter : ParameterOverride<float>
    {
    }

    public enum ScreenSpaceReflectionPreset
    {
        /// <summary>
        /// Unity's enum goes on with Overkill and Custom after Ultra.
        /// </summary>
        Lower, Low, Medium, High, Higher, Ultra
    }

    public class ScreenSpaceReflectionPresetParameter : ParameterOverride<ScreenSpaceReflectionPreset>
    {
    }

    public class PostProcessEffectSettings : ScriptableObject
    {
        public BoolParameter enabled = new BoolParameter { value = true };
    }

    public class Bloom : PostProcessEffectSettings
    {
        public FloatParameter dirtIntensity = new FloatParameter();
    }

    public class AmbientOcclusion : PostProcessEffectSettings
    {
    }

    public class ColorGrading : PostProcessEffectSettings
    {
        public FloatParameter postExposure = new FloatParameter();
    }

    public class DepthOfField : PostProcessEffectSettings
    {
    }

    public class ScreenSpaceReflections : PostProcessEffectSettings
    {
        public ScreenSpaceReflectionPresetParameter preset = new ScreenSpaceReflectionPresetParameter();
    }

    public class MotionBlur : PostProcessEffectSettings
    {
    }

    public class ChromaticAberration : PostProcessEffectSettings
    {
    }

    public class Vignette : PostProcessEffectSettings
    {
    }

    public class Grain : PostProcessEffectSettings
    {
    }

    public class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        /// <summary>
        /// Adds a second entry of a type already present, where Unity's AddSettings throws
        /// InvalidOperationException.
        /// </summary>
        public T AddSettings<T>() where T : PostProcessEffectSettings, new()
        {
            T Effect = new T();
            settings.Add(Effect);
            return Effect;
        }

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = settings.Find(Effect => Effect is T) as T;
            return outSetting != null;
        }
    }

    public class PostProcessVolume : MonoBehaviour
    {
        public PostProcessProfile profile = new PostProcessProfile();
    }

    public class SubpixelMorphologicalAntialiasing
    {
        public enum Quality
        {
            /// <summary>
            /// Unity's enum also has Medium between Low and High.
            /// </summary>
            Low, High
        }

        public Quality quality;
    }

    public class PostProcessLayer : MonoBehaviour
    {
        public enum Antialiasing
        {
            /// <summary>
            /// Unity's enum also has TemporalAntialiasing.
            /// </summary>
            None, FastApproximateAntialiasing, SubpixelMorphologicalAntialiasing
        }

        public Antialiasing antialiasingMode;
        public SubpixelMorphologicalAntialiasing subpixelMorphologicalAntialiasing = new SubpixelMorphologicalAntialiasing();
    }
}
