// Stand-in of Unity's rendering objects and settings (UnityEngine, UnityEngine.Rendering): they only
// hold the values that the menu gives them, as no renderer draws here.
namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        /// <summary>
        /// Holds only four of Unity's device types, numbered 0 to 3 rather than with Unity's
        /// values.
        /// </summary>
        Direct3D11, OpenGLCore, Direct3D12, Vulkan
    }
}

namespace UnityEngine
{
    public enum RenderingPath
    {
        /// <summary>
        /// Unity numbers UsePlayerSettings as -1 and has DeferredLighting between Forward and
        /// DeferredShading, so casts from int differ.
        /// </summary>
        UsePlayerSettings, VertexLit, Forward, DeferredShading
    }

    public enum LightType
    {
        Directional, Point
    }

    public enum LightShadows
    {
        None, Hard, Soft
    }

    public enum LightRenderMode
    {
        Auto, ForcePixel, ForceVertex
    }

    public enum AnisotropicFiltering
    {
        Disable, Enable, ForceEnable
    }

    public enum BlendWeights
    {
        OneBone, FourBones
    }

    public enum ShadowResolution
    {
        /// <summary>
        /// Unity's enum also has VeryHigh.
        /// </summary>
        Low, Medium, High
    }

    public enum ShadowmaskMode
    {
        Shadowmask, DistanceShadowmask
    }

    public enum ShadowQuality
    {
        Disable, HardOnly, All
    }

    public class Camera : Behaviour
    {
        public bool allowDynamicResolution;
        public bool allowHDR;
        public bool allowMSAA = true;
        public RenderingPath renderingPath;

        // The camera whose GameObject is tagged MainCamera.
        public static Camera main
        {
            // Returns a disabled camera too, where Unity's Camera.main takes only an enabled
            // camera tagged MainCamera.
            get
            {
                foreach (Camera Cam in FindObjectsOfType<Camera>())
                {
                    if (Cam.gameObject.tag == "MainCamera")
                    {
                        return Cam;
                    }
                }
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public LightShadows shadows;
        public LightRenderMode renderMode;
    }

    public class Terrain : Behaviour
    {
        public float heightmapPixelError = 5;
        public float basemapDistance = 1000;
    }

    public class ReflectionProbe : Behaviour
    {
        public int resolution = 128;
    }

    public class LightProbeGroup : Behaviour
    {
    }

    public class Material : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material[] sharedMaterials = new Material[0];

        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set
            {
                if (sharedMaterials.Length == 0)
                {
                    sharedMaterials = new Material[1];
                }
                sharedMaterials[0] = value;
            }
        }
    }

    // Shadows start as a player's middle quality level has them.
    public static class QualitySettings
    {
        public static int streamingMipmapsMaxLevelReduction;
        public static int streamingMipmapsMaxFileIORequests;
        public static bool streamingMipmapsActive;
        public static bool streamingMipmapsAddAllCameras;
        public static float streamingMipmapsMemoryBudget;
        public static bool billboardsFaceCameraPosition;
        public static AnisotropicFiltering anisotropicFiltering;
        public static BlendWeights blendWeights;
        public static int pixelLightCount;
        public static bool softParticles;
        public static bool realtimeReflectionProbes;
        public static float resolutionScalingFixedDPIFactor;
        public static float lodBias;
        public static int maximumLODLevel;
        public static int particleRaycastBudget;
        public static int asyncUploadTimeSlice;
        public static int asyncUploadBufferSize;
        public static int vSyncCount;
        public static ShadowResolution shadowResolution = ShadowResolution.Medium;
        public static float shadowDistance = 40;
        public static float shadowNearPlaneOffset;
        public static ShadowmaskMode shadowmaskMode;
        public static int shadowCascades = 2;
        public static ShadowQuality shadows = ShadowQuality.All;
    }
}
