/*
 * Applies graphics options picked in a settings menu to the running Unity scene. Each MenuInput
 * goes through MassApply, which first reconfigures the cached camera and then matches option.Name
 * against a fixed set of strings. The matching controller turns option.SelectedValue into concrete
 * values for QualitySettings, lights, terrains, reflection probes or post-processing volumes.
 * Post-processing choices are kept in fields and pushed into every PostProcessVolume at the end of
 * each MassApply call, so the order in which those options arrive doesn't matter. Prepare should
 * run first so that Cam and LayerCam are found. Strings that match no branch leave the current
 * settings unchanged.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using Process = System.Diagnostics.Process;

public class GraphicsPipeLineBackend : MonoBehaviour
{
    //-----------PostProccessing-----------//
    public PostProcessVolume[] PPV;

    /// <summary>
    /// Reused per volume: PostProccessing refetches these from each volume's profile in turn, so
    /// they only describe the volume currently being processed.
    /// </summary>
    Bloom bloomLayer;
    AmbientOcclusion ambientOcclusionLayer;

    ColorGrading colorGradingLayer;

    DepthOfField DepthOfFieldLayer;

    ScreenSpaceReflections ScreenSpaceReflectionsLayer;

    MotionBlur MotionBlurLayer;

    ChromaticAberration ChromaticAberrationLayer;

    Vignette VignetteLayer;
        
    Grain GrainLayer;

    /// <summary>
    /// Wanted on/off state for each effect. PostProccessingController sets a flag true for the
    /// string "true" and false for anything else, and PostProccessing copies the flags into every
    /// volume.
    /// </summary>
    public bool bloomLayerValue;
    public bool GrainLayerValue;
    public bool DepthOfFieldValue;
    public bool ScreenSpaceReflectionsValue;
    public bool MotionBlurValue;
    public bool ChromaticAberrationValue;
    public bool VignetteValue;
    public bool GrainValue;
    public bool colorGradingValue;
    /// <summary>
    /// When false, bloom dirt intensity is zeroed on every volume. When true, the profile's current
    /// dirt intensity is left as it is.
    /// </summary>
    public bool BloomDirtLayerValue;
    /// <summary>
    /// Preset built by ScreenSpaceReflections. While it is null, PostProccessing leaves each
    /// profile's own preset in place.
    /// </summary>
    ScreenSpaceReflectionPresetParameter SSRP;

    /// <summary>
    /// No menu branch in this class writes this flag. PostProccessing still copies its current
    /// value into every ambient occlusion layer.
    /// </summary>
    public bool ambientOcclusionLayerValue;
    public float ColorGradingexposure;

    /// <summary>
    /// Starts true, so screen space reflections stay on until ScreenSpaceReflections receives
    /// "VeryLow".
    /// </summary>
    public bool SSRPvalue = true;

    /// <summary>
    /// Last exposure level name chosen. It stays null until a ColorGradingIntensity option arrives,
    /// and until then PostProccessing matches no exposure branch and leaves postExposure untouched.
    /// </summary>
    string ColorGrading;
    //-----------PostProccessing-----------//
    public Camera Cam;

    public Camera MainCamera;

    public GameObject player;

    /// <summary>
    /// Found by GetLayerCamera. antialiasingMode dereferences it, so it must be set before an
    /// antialiasingMode option is applied.
    /// </summary>
    public PostProcessLayer LayerCam;

    UnityAction<Scene, LoadSceneMode> OnSceneLoaded;

    public GameObject RealtimeProbePrefab;

    /// <summary>
    /// The single probe kept on while realtime reflections are enabled; RealtimeReflections turns
    /// every other probe off.
    /// </summary>
    public ReflectionProbe RealtimeProbe;

    /// <summary>
    /// Last resolution handed to ReflectionSystem. RealtimeReflections(false) re-enables probes
    /// only when this is nonzero, so picking "VeryLow" reflections keeps them off.
    /// </summary>
    public int Amount;

    /// <summary>
    /// Builds the executable path from the data folder path, e.g. ".../Game_Data" becomes
    /// ".../Game.exe", starts that program and then quits this one.
    /// </summary>
    public void RestartGame()
    {
        // This will restart the game once it is exported
        Process.Start(Application.dataPath.Replace("_Data", ".exe"));
        // Quit comes after Process.Start so that the new instance is launched before this process
        // shuts down.
        Application.Quit();
    }

    /// <summary>
    /// Caches Camera.main into Cam. When usingNGSS is true, it also forces every active light to
    /// per-pixel rendering. When usingNGSS is false, the lights' render modes are left as they are.
    /// </summary>
    public void GetMainCamera()
    {
        Cam = Camera.main;
        if (usingNGSS)
        {
            var lights = FindObjectsOfType<Light>();
            foreach (var Light in lights)
            {
                Light.renderMode = LightRenderMode.ForcePixel;
            }
        }
    }

    /// <summary>
    /// FindObjectsOfType returns only active objects, so cameras that are disabled at this moment
    /// keep their dynamic resolution setting.
    /// </summary>
    public void getAllCamera()
    {
        Camera[] cams = FindObjectsOfType<Camera>();
        foreach (Camera cam in cams)
        {
            cam.allowDynamicResolution = true;
        }
    }

    public void GetMainHXCamera()
    {
        

    }

    public void GetLayerCamera()
    {
        // Takes the first active PostProcessLayer found, or null if there is none.
        LayerCam = FindObjectOfType<PostProcessLayer>();
    }

    public void GetHBAOCamera()
    {
        
    }

    /// <summary>
    /// Collects cameras and the post-process layer. GetMainCamera applies pixel lighting according
    /// to the current usingNGSS value, so running ContactShadows first changes what this call does
    /// to the lights.
    /// </summary>
    public void Prepare()
    {
        getAllCamera();
        GetMainCamera();
        GetMainHXCamera();
        GetLayerCamera();
        GetHBAOCamera();
    }

    /// <summary>
    /// Every call first reapplies the camera setup and the two hook methods, whatever the option
    /// is. It then compares option.Name against each branch using exact, case-sensitive strings
    /// such as "vertical Sync". Last, it always runs PostProccessingController, so even an
    /// unrelated option re-pushes post-processing to every volume.
    /// </summary>
    public void MassApply(MenuInput option)
    {
        // Shared
        SetUnityCameraAPI(Cam);

        PhysicsSubStates();
        AnimationQuality();

        // Only the exact string "true" counts as on; every other value, including null, turns
        // realtime reflections off.
        if (option.Name == "RealtimeReflections")
        {
            if (option.SelectedValue == "true")
            {
                RealtimeReflections(true);
            }
            else
            {
                RealtimeReflections(false);
            }
        }

        // The flag is only stored here; no code in this class reads AdvancedGrass.
        if (option.Name == "AdvancedGrass")
        {
            if (option.SelectedValue == "true")
            {
                AdvancedGrass = true;
            }
            else
            {
                AdvancedGrass = false;
            }
        }

        if (option.Name == "MasterQuality")
        {
            GraphicsDriverController(option);
        }

        if (option.Name == "vertical Sync")
        {
            VsyncController(option);
        }

        if (option.Name == "CameraRenderMode")
        {
            OptionalRender(option);
        }

        if (option.Name == "PlayerLights")
        {
            PlayerLightsController(option);
        }

        if (option.Name == "ShadowQuality")
        {
            MasterShadowController(option);
        }
        if (option.Name == "ShadowDistance")
        {
            ShadowDistanceQuality(option);
        }

        if (option.Name == "TextureQuality")
        {
            TextureQuality(option.SelectedValue);
        }

        if (option.Name == "TerrainQuality")
        {
            TerrainQuality(option.SelectedValue);
        }
        if (option.Name == "ScreenSpaceReflections")
        {
            ScreenSpaceReflections(option.SelectedValue);
        }
        if (option.Name == "Reflections")
        {
            ReflectionSystemController(option);
        }
        // Only "FXAA", "SMAA" and "OFF" reach antialiasingMode; any other value keeps the current
        // mode.
        if (option.Name == "antialiasingMode")
        {
            if (option.SelectedValue == "FXAA")
            {
                antialiasingMode("FXAA");
            }
            if (option.SelectedValue == "SMAA")
            {
                antialiasingMode("SMAA");
            }
            if (option.SelectedValue == "OFF")
            {
                antialiasingMode("OFF");
            }
        }

        if (option.Name == "ContactShadows")
        {
            ContactShadows(option);
        }

        // Runs for every option, so post-processing flags set by earlier calls are applied again
        // each time.
        PostProccessingController(option);
    }

    /// <summary>
    /// Changes Camera.main's rendering path for the exact strings "Deffered", "Forward" and
    /// "VertexLit". Deferred and forward force every light to pixel lighting, while vertex-lit
    /// forces vertex lighting. Other strings change nothing.
    /// </summary>
    public void OptionalRender(MenuInput option)
    {
        if (option.SelectedValue == "Deffered")
        {
            UnityEngine.Camera.main.renderingPath = UnityEngine.RenderingPath.DeferredShading;
            var lights = FindObjectsOfType<Light>();
            foreach (var Light in lights)
            {
                Light.renderMode = LightRenderMode.ForcePixel;
            }
        }

        if (option.SelectedValue == "Forward")
        {
            UnityEngine.Camera.main.renderingPath = UnityEngine.RenderingPath.Forward;
            var lights = FindObjectsOfType<Light>();
            foreach (var Light in lights)
            {
                Light.renderMode = LightRenderMode.ForcePixel;
            }
        }

        if (option.SelectedValue == "VertexLit")
        {
            UnityEngine.Camera.main.renderingPath = UnityEngine.RenderingPath.VertexLit;
            var lights = FindObjectsOfType<Light>();
            foreach (var Light in lights)
            {
                Light.renderMode = LightRenderMode.ForceVertex;
            }
        }
    }

    /// <summary>
    /// "Ultra" and "VeryHigh" turn usingNGSS on, the four lower levels turn it off, and an unknown
    /// value keeps the old flag. GetMainCamera then runs again to apply the flag to the lights.
    /// </summary>
    public void ContactShadows(MenuInput option)
    {
        if (option.SelectedValue == "Ultra")
        {
            usingNGSS = true;
        }
        if (option.SelectedValue == "VeryHigh")
        {
            usingNGSS = true;
        }
        if (option.SelectedValue == "High")
        {
            usingNGSS = false;
        }
        if (option.SelectedValue == "Medium")
        {
            usingNGSS = false;
        }
        if (option.SelectedValue == "Low")
        {
            usingNGSS = false;
        }
        if (option.SelectedValue == "VeryLow")
        {
            usingNGSS = false;
        }

        GetMainCamera();
    }

    /// <summary>
    /// For a toggle option, stores the flag first and then calls PostProccessing, which applies all
    /// stored flags at once. MemoryAllocation is handled after that push.
    /// </summary>
    public void PostProccessingController(MenuInput option)
    {
        if (option.Name == "bloomLayer")
        {
            if (option.SelectedValue == "true")
            {
                bloomLayerValue = true;
            }
            else
            {
                bloomLayerValue = false;
            }
        }

        if (option.Name == "BloomDirt")
        {
            if (option.SelectedValue == "true")
            {
                BloomDirtLayerValue = true;
            }
            else
            {
                BloomDirtLayerValue = false;
            }
        }

        if (option.Name == "colorGradingLayer")
        {
            if (option.SelectedValue == "true")
            {
                colorGradingValue = true;
            }
            else
            {
                colorGradingValue = false;
            }
        }

        if (option.Name == "DepthOfFieldLayer")
        {
            if (option.SelectedValue == "true")
            {
                DepthOfFieldValue = true;
            }
            else
            {
                DepthOfFieldValue = false;
            }
        }

        if (option.Name == "MotionBlurLayer")
        {
            if (option.SelectedValue == "true")
            {
                MotionBlurValue = true;
            }
            else
            {
                MotionBlurValue = false;
            }
        }

        if (option.Name == "ChromaticAberrationLayer")
        {
            if (option.SelectedValue == "true")
            {
                ChromaticAberrationValue = true;
            }
            else
            {
                ChromaticAberrationValue = false;
            }
        }

        if (option.Name == "VignetteLayer")
        {
            if (option.SelectedValue == "true")
            {
                VignetteValue = true;
            }
            else
            {
                VignetteValue = false;
            }
        }

        if (option.Name == "GrainLayer")
        {
            if (option.SelectedValue == "true")
            {
                GrainLayerValue = true;
            }
            else
            {
                GrainLayerValue = false;
            }
        }

        // Only the five known level names are stored; any other value keeps the previous
        // ColorGrading string.
        if (option.Name == "ColorGradingIntensity")
        {
            if (option.SelectedValue == "VeryBright")
            {
                ColorGrading = "VeryBright";
            }
            if (option.SelectedValue == "Bright")
            {
                ColorGrading = "Bright";
            }
            if (option.SelectedValue == "Medium")
            {
                ColorGrading = "Medium";
            }
            if (option.SelectedValue == "Low")
            {
                ColorGrading = "Low";
            }
            if (option.SelectedValue == "VeryLow")
            {
                ColorGrading = "VeryLow";
            }
        }

        // Passes true, so every volume is enabled again on each call, whatever option arrived.
        PostProccessing(ColorGrading, true);

        if (option.Name == "MemoryAllocation")
        {
            SetMemoryAllocation(option.SelectedValue);
        }
    }

    /// <summary>
    /// Maps the six level names onto the MasterController enum; an unknown name applies nothing.
    /// </summary>
    public void GraphicsDriverController(MenuInput option)
    {
        if (option.SelectedValue == "Ultra")
        {
            SetUnityGraphicsAPI(MenuInput.MasterController.Ultra);
        }
        if (option.SelectedValue == "VeryHigh")
        {
            SetUnityGraphicsAPI(MenuInput.MasterController.VeryHigh);
        }
        if (option.SelectedValue == "High")
        {
            SetUnityGraphicsAPI(MenuInput.MasterController.High);
        }
        if (option.SelectedValue == "Medium")
        {
            SetUnityGraphicsAPI(MenuInput.MasterController.Medium);
        }
        if (option.SelectedValue == "Low")
        {
            SetUnityGraphicsAPI(MenuInput.MasterController.Low);
        }
        if (option.SelectedValue == "VeryLow")
        {
            SetUnityGraphicsAPI(MenuInput.MasterController.VeryLow);
        }
    }

    /// <summary>
    /// vSyncCount 1 waits for every vertical blank and 2 waits for every second one. For example,
    /// on a 60 Hz display "Half" caps the frame rate at 30. A value of 0 turns vsync off.
    /// </summary>
    public void VsyncController(MenuInput option)
    {
        if (option.SelectedValue == "On")
        {
            SetVsync(1);
        }
        if (option.SelectedValue == "Half")
        {
            SetVsync(2);
        }
        if (option.SelectedValue == "Off")
        {
            SetVsync(0);
        }
    }

    /// <summary>
    /// "true" gives soft shadows and any other value gives hard ones. Lights that cast no shadows
    /// are not changed by SetLightHOrS.
    /// </summary>
    public void PlayerLightsController(MenuInput option)
    {
        if (option.SelectedValue == "true")
        {
            SetLightHOrS(LightShadows.Soft);
        }
        else
        {
            SetLightHOrS(LightShadows.Hard);
        }
    }

    /// <summary>
    /// Resolutions are cubemap sizes: "Ultra" and "VeryHigh" share 2048, then 1024, 512 and 256.
    /// "VeryLow" passes 0, which ReflectionSystem treats as turning probes off.
    /// </summary>
    public void ReflectionSystemController(MenuInput option)
    {
        if (option.SelectedValue == "Ultra")
        {
            ReflectionSystem(2048);
        }
        if (option.SelectedValue == "VeryHigh")
        {
            ReflectionSystem(2048);
        }
        if (option.SelectedValue == "High")
        {
            ReflectionSystem(1024);
        }
        if (option.SelectedValue == "Medium")
        {
            ReflectionSystem(512);
        }
        if (option.SelectedValue == "Low")
        {
            ReflectionSystem(256);
        }
        if (option.SelectedValue == "VeryLow")
        {
            ReflectionSystem(0);
        }
    }

    /// <summary>
    /// Shadow distance is measured in world units from the camera, for example 100 for "Ultra".
    /// "VeryLow" sets 0, leaving no range in which realtime shadows are drawn.
    /// </summary>
    public void ShadowDistanceQuality(MenuInput option)
    {
        if (option.SelectedValue == "Ultra")
        {
            QshadowDistance(100);
        }

        if (option.SelectedValue == "VeryHigh")
        {
            QshadowDistance(80);
        }

        if (option.SelectedValue == "High")
        {
            QshadowDistance(70);
        }

        if (option.SelectedValue == "Medium")
        {
            QshadowDistance(60);
        }

        if (option.SelectedValue == "Low")
        {
            QshadowDistance(30);
        }

        if (option.SelectedValue == "VeryLow")
        {
            QshadowDistance(0);
        }
    }

    /// <summary>
    /// Each level sets shadow resolution, a near-plane offset of 3, the shadowmask mode, the
    /// cascade count and the shadow type. "Ultra" and "VeryHigh" use the same values. "Medium"
    /// differs from "High" only in restricting shadows to hard ones.
    /// </summary>
    public void MasterShadowController(MenuInput option)
    {
        if (option.SelectedValue == "Ultra")
        {
            QShadowResolution(ShadowResolution.High);
            QShadowDistance(ShadowResolution.High);
            QShadowPlanes(3);
            QshadowmaskMode(ShadowmaskMode.DistanceShadowmask);
            QshadowCascades(4);
            QHardOnly(ShadowQuality.All);
        }

        if (option.SelectedValue == "VeryHigh")
        {
            QShadowResolution(ShadowResolution.High);
            QShadowDistance(ShadowResolution.High);
            QShadowPlanes(3);
            QshadowmaskMode(ShadowmaskMode.DistanceShadowmask);
            QshadowCascades(4);
            QHardOnly(ShadowQuality.All);
        }

        if (option.SelectedValue == "High")
        {
            QShadowResolution(ShadowResolution.Medium);
            QShadowDistance(ShadowResolution.Medium);
            QShadowPlanes(3);
            QshadowmaskMode(ShadowmaskMode.DistanceShadowmask);
            QshadowCascades(4);
            QHardOnly(ShadowQuality.All);
        }

        if (option.SelectedValue == "Medium")
        {
            QShadowResolution(ShadowResolution.Medium);
            QShadowDistance(ShadowResolution.Medium);
            QShadowPlanes(3);
            QshadowmaskMode(ShadowmaskMode.DistanceShadowmask);
            QshadowCascades(4);
            QHardOnly(ShadowQuality.HardOnly);
        }
        if (option.SelectedValue == "Low")
        {
            QShadowResolution(ShadowResolution.Low);
            QShadowDistance(ShadowResolution.Low);
            QShadowPlanes(3);
            QshadowmaskMode(ShadowmaskMode.Shadowmask);
            QshadowCascades(2);
            QHardOnly(ShadowQuality.HardOnly);
        }

        if (option.SelectedValue == "VeryLow")
        {
            QShadowResolution(ShadowResolution.Low);
            QShadowDistance(ShadowResolution.Low);
            QShadowPlanes(3);
            QshadowmaskMode(ShadowmaskMode.Shadowmask);
            // Unity accepts 0, 2 or 4 cascades. 0 uses a single shadow map, which fits VeryLow,
            // where shadows are disabled anyway.
            QshadowCascades(0);
            QHardOnly(ShadowQuality.Disable);
        }

    }

    /// <summary>
    /// Every level turns on mipmap streaming for all cameras with 20 file IO requests; only the
    /// maximum level reduction varies: 1, 1, 2, 2, 5 and 10. For example, with 2 a 2048-pixel
    /// texture may be streamed down to 512 (2048 to 1024 to 512).
    /// </summary>
    public void TextureQuality(string text)
    {
        if (text == "Ultra")
        {
            QualitySettings.streamingMipmapsMaxLevelReduction = 1;
            QualitySettings.streamingMipmapsMaxFileIORequests = 20;
            QualitySettings.streamingMipmapsActive = true;
            QualitySettings.streamingMipmapsAddAllCameras = true;
        }
        if (text == "VeryHigh")
        {
            QualitySettings.streamingMipmapsMaxLevelReduction = 1;
            QualitySettings.streamingMipmapsMaxFileIORequests = 20;
            QualitySettings.streamingMipmapsActive = true;
            QualitySettings.streamingMipmapsAddAllCameras = true;
        }

        if (text == "High")
        {
            QualitySettings.streamingMipmapsMaxLevelReduction = 2;
            QualitySettings.streamingMipmapsMaxFileIORequests = 20;
            QualitySettings.streamingMipmapsActive = true;
            QualitySettings.streamingMipmapsAddAllCameras = true;
        }

        if (text == "Medium")
        {
            QualitySettings.streamingMipmapsMaxLevelReduction = 2;
            QualitySettings.streamingMipmapsMaxFileIORequests = 20;
            QualitySettings.streamingMipmapsActive = true;
            QualitySettings.streamingMipmapsAddAllCameras = true;
        }
        if (text == "Low")
        {
            QualitySettings.streamingMipmapsMaxLevelReduction = 5;
            QualitySettings.streamingMipmapsMaxFileIORequests = 20;
            QualitySettings.streamingMipmapsActive = true;
            QualitySettings.streamingMipmapsAddAllCameras = true;
        }
        if (text == "VeryLow")
        {
            QualitySettings.streamingMipmapsMaxLevelReduction = 10;
            QualitySettings.streamingMipmapsMaxFileIORequests = 20;
            QualitySettings.streamingMipmapsActive = true;
            QualitySettings.streamingMipmapsAddAllCameras = true;
        }
    }

    // Important Quality Settings
    public void SetUnityGraphicsAPI(MenuInput.MasterController Level)
    {
        // Set before the level check, so an unknown level still changes this flag; "Low" and
        // "VeryLow" set it back to false below.
        QualitySettings.billboardsFaceCameraPosition = true;
        if (Level == MenuInput.MasterController.Ultra)
        {
            // Enable applies anisotropic filtering only to textures that ask for it, while
            // ForceEnable applies it to all textures. "Ultra" and "VeryHigh" use Enable, the
            // middle levels ForceEnable, and "VeryLow" Disable.
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
            QualitySettings.blendWeights = BlendWeights.FourBones;
            QualitySettings.pixelLightCount = 24;
            QualitySettings.softParticles = true;
            QualitySettings.realtimeReflectionProbes = true;
            QualitySettings.billboardsFaceCameraPosition = true;
            QualitySettings.resolutionScalingFixedDPIFactor = 1f;
            // lodBias scales LOD switch distances, so 5 keeps each detail level five times farther
            // out than 1 would. "VeryHigh" uses 2.
            QualitySettings.lodBias = 5f;
            QualitySettings.maximumLODLevel = 0;
            QualitySettings.particleRaycastBudget = 4096;
            QualitySettings.asyncUploadTimeSlice = 4;
            QualitySettings.asyncUploadBufferSize = 32;
        }
        if (Level == MenuInput.MasterController.VeryHigh)
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
            QualitySettings.blendWeights = BlendWeights.FourBones;
            QualitySettings.pixelLightCount = 12;
            QualitySettings.softParticles = true;
            QualitySettings.realtimeReflectionProbes = true;
            QualitySettings.billboardsFaceCameraPosition = true;
            QualitySettings.resolutionScalingFixedDPIFactor = 1f;
            QualitySettings.lodBias = 2f;
            QualitySettings.maximumLODLevel = 0;
            QualitySettings.particleRaycastBudget = 2048;
            QualitySettings.asyncUploadTimeSlice = 4;
            QualitySettings.asyncUploadBufferSize = 32;
        }
        if (Level == MenuInput.MasterController.High)
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
            QualitySettings.blendWeights = BlendWeights.FourBones;
            QualitySettings.pixelLightCount = 12;
            QualitySettings.softParticles = true;
            QualitySettings.realtimeReflectionProbes = true;
            QualitySettings.billboardsFaceCameraPosition = true;
            QualitySettings.resolutionScalingFixedDPIFactor = 1f;
            QualitySettings.lodBias = 5f;
            QualitySettings.maximumLODLevel = 0;
            QualitySettings.particleRaycastBudget = 1024;
            QualitySettings.asyncUploadTimeSlice = 4;
            QualitySettings.asyncUploadBufferSize = 32;
        }
        if (Level == MenuInput.MasterController.Medium)
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
            QualitySettings.blendWeights = BlendWeights.FourBones;
            QualitySettings.pixelLightCount = 8;
            QualitySettings.softParticles = true;
            QualitySettings.realtimeReflectionProbes = true;
            QualitySettings.billboardsFaceCameraPosition = true;
            QualitySettings.resolutionScalingFixedDPIFactor = 1f;
            QualitySettings.lodBias = 5f;
            QualitySettings.maximumLODLevel = 0;
            QualitySettings.particleRaycastBudget = 1024;
            QualitySettings.asyncUploadTimeSlice = 4;
            QualitySettings.asyncUploadBufferSize = 32;
        }
        if (Level == MenuInput.MasterController.Low)
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
            QualitySettings.blendWeights = BlendWeights.FourBones;
            QualitySettings.pixelLightCount = 8;
            QualitySettings.softParticles = true;
            QualitySettings.realtimeReflectionProbes = false;
            QualitySettings.billboardsFaceCameraPosition = false;
            QualitySettings.resolutionScalingFixedDPIFactor = 1f;
            QualitySettings.lodBias = 5f;
            // maximumLODLevel 1 stops LOD0 meshes from being used, and 2 also stops LOD1; the
            // higher levels use 0, which allows every LOD.
            QualitySettings.maximumLODLevel = 1;
            QualitySettings.particleRaycastBudget = 512;
            QualitySettings.asyncUploadTimeSlice = 4;
            QualitySettings.asyncUploadBufferSize = 32;
        }

        if (Level == MenuInput.MasterController.VeryLow)
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
            QualitySettings.blendWeights = BlendWeights.OneBone;
            QualitySettings.pixelLightCount = 3;
            QualitySettings.softParticles = true;
            QualitySettings.realtimeReflectionProbes = false;
            QualitySettings.billboardsFaceCameraPosition = false;
            QualitySettings.resolutionScalingFixedDPIFactor = 1f;
            QualitySettings.lodBias = 5f;
            QualitySettings.maximumLODLevel = 2;
            QualitySettings.particleRaycastBudget = 256;
            QualitySettings.asyncUploadTimeSlice = 4;
            // "VeryLow" is the only level that halves the async upload buffer to 16 MB; every
            // other level uses 32.
            QualitySettings.asyncUploadBufferSize = 16;
        }
    }

    // Vsync
    public void SetVsync(int Value)
    {
        QualitySettings.vSyncCount = Value;
    }

    // Shadow On Player Lights
    public void SetLightHOrS(UnityEngine.LightShadows type)
    {
        Light[] lights = GameObject.FindObjectsOfType<Light>();
        foreach (Light light in lights)
        {
            // Unity's bool conversion skips lights destroyed after FindObjectsOfType returned.
            if (light)
            {
                if (light.shadows == LightShadows.Hard || light.shadows == LightShadows.Soft)
                    light.shadows = type;
                if (light.type == LightType.Directional)
                {
                    SeDirectional = light;
                }
            }
        }
    }

    public Light SeDirectional;
    public bool AdvancedGrass;
    /// <summary>
    /// Set by ContactShadows and read by GetMainCamera to decide whether lights are forced to pixel
    /// rendering.
    /// </summary>
    public bool usingNGSS;

    // SetCamera Function
    public void SetUnityCameraAPI(Camera cam)
    {
        if (cam)
        {
            cam.allowHDR = true;
            cam.allowMSAA = false;
            cam.renderingPath = RenderingPath.UsePlayerSettings;
            cam.allowDynamicResolution = true;
        }
    }

    public float HeightMapDistance;

    /// <summary>
    /// For each active terrain, heightmapPixelError sets how many pixels of error the terrain mesh
    /// may show, so a higher value gives a coarser mesh. basemapDistance sets the distance past
    /// which the low-resolution composite basemap is drawn. An unknown option changes no terrain.
    /// </summary>
    public void TerrainQuality(string option)
    {
        Terrain[] TS = GameObject.FindObjectsOfType<Terrain>();
        foreach (Terrain terrain in TS)
        {
            if (terrain)
            {
                if (option == "Ultra")
                {
                    terrain.heightmapPixelError = 5;
                    terrain.basemapDistance = 100;
                }
                if (option == "VeryHigh")
                {
                    terrain.heightmapPixelError = 5;
                    terrain.basemapDistance = 85;
                }
                if (option == "High")
                {
                    terrain.heightmapPixelError = 5;
                    terrain.basemapDistance = 70;
                }
                if (option == "Medium")
                {
                    terrain.heightmapPixelError = 5;
                    terrain.basemapDistance = 65;
                }
                if (option == "Low")
                {
                    terrain.heightmapPixelError = 8;
                    terrain.basemapDistance = 45;
                }
                if (option == "VeryLow")
                {
                    terrain.heightmapPixelError = 10;
                    terrain.basemapDistance = 35;
                }
            }
        }

        // "VeryLow" also replaces every material slot of each GraphicsMaterial renderer with the
        // "ReplacementTerrain" resource, after calling UpdateLogic on it.
        if (option == "VeryLow")
        {
            var Gmat = GameObject.FindObjectsOfType<GraphicsMaterial>();
            foreach (GraphicsMaterial g in Gmat)
            {
                g.UpdateLogic();
                g.MeshRender.sharedMaterial = (Material)Resources.Load("ReplacementTerrain", typeof(Material));
                Material[] mats = g.MeshRender.sharedMaterials;
                for (int i = 0; i < mats.Length; ++i)
                {
                    mats[i] = (Material)Resources.Load("ReplacementTerrain", typeof(Material));
                }
                // The edited array is assigned back because assigning sharedMaterials is what
                // applies the change to the renderer.
                g.MeshRender.sharedMaterials = mats;
            }
        }
    }

    // Realtime Probe
    public void RealtimeReflections(bool Value)
    {
        if (Resources.Load<GameObject>("ReflectionProbe"))
        {
            RealtimeProbePrefab = Resources.Load<GameObject>("ReflectionProbe");
            if (Value == true)
            {
                QualitySettings.realtimeReflectionProbes = true;
                ReflectionProbe[] RealtimeReflections = FindObjectsOfType<ReflectionProbe>();
                foreach (var probe in RealtimeReflections)
                {
                    probe.enabled = false;
                }
                // RealtimeProbe is toggled after the loop because the loop also reaches it when it
                // is active.
                if (RealtimeProbe)
                {
                    RealtimeProbe.enabled = true;
                    return;
                }
            }
            else
            {
                ReflectionProbe[] RealtimeReflections = FindObjectsOfType<ReflectionProbe>();
                foreach (var probe in RealtimeReflections)
                {
                    if (Amount != 0)
                    {
                        probe.enabled = true;
                    }
                }
                if (RealtimeProbe)
                {
                    RealtimeProbe.enabled = false;
                }
            }
        }
    }

    // PostProccessing
    public void PostProccessing(string GradingAmount, bool Enabled)
    {
        PPV = FindObjectsOfType<PostProcessVolume>();
        if (PPV != null)
        {
            foreach (PostProcessVolume Volume in PPV)
            {
                if (Volume)
                {
                    Volume.enabled = Enabled;

                    Volume.profile.TryGetSettings(out bloomLayer);
                    Volume.profile.TryGetSettings(out ambientOcclusionLayer);
                    Volume.profile.TryGetSettings(out colorGradingLayer);
                    Volume.profile.TryGetSettings(out DepthOfFieldLayer);
                    Volume.profile.TryGetSettings(out ScreenSpaceReflectionsLayer);
                    Volume.profile.TryGetSettings(out MotionBlurLayer);
                    Volume.profile.TryGetSettings(out ChromaticAberrationLayer);
                    Volume.profile.TryGetSettings(out VignetteLayer);
                    Volume.profile.TryGetSettings(out GrainLayer);

                    if (bloomLayer)
                    {
                        bloomLayer.enabled.value = bloomLayerValue;
                        if (!BloomDirtLayerValue)
                        {
                            // Zeroing is one-way: turning BloomDirt back on doesn't restore the
                            // earlier intensity.
                            bloomLayer.dirtIntensity.value = 0;
                        }
                    }

                    if (ambientOcclusionLayer)
                    {
                        ambientOcclusionLayer.enabled.value = ambientOcclusionLayerValue;
                    }

                    if (GrainLayer)
                    {
                        GrainLayer.enabled.value = GrainLayerValue;
                    }

                    if (DepthOfFieldLayer)
                    {
                        DepthOfFieldLayer.enabled.value = DepthOfFieldValue;
                    }

                    if (ScreenSpaceReflectionsLayer)
                    {
                        ScreenSpaceReflectionsLayer.enabled.value = SSRPvalue;
                        if (SSRP != null)
                        {
                            // The preset is assigned only after ScreenSpaceReflections has built
                            // SSRP at least once.
                            ScreenSpaceReflectionsLayer.preset = SSRP;
                        }
                    }

                    if (MotionBlurLayer)
                    {
                        MotionBlurLayer.enabled.value = MotionBlurValue;
                    }

                    if (ChromaticAberrationLayer)
                    {
                        ChromaticAberrationLayer.enabled.value = ChromaticAberrationValue;
                    }

                    if (VignetteLayer)
                    {
                        VignetteLayer.enabled.value = VignetteValue;
                    }

                    if (GrainLayer)
                    {
                        GrainLayer.enabled.value = GrainLayerValue;
                    }

                    // postExposure is in EV, so each step of 1 doubles brightness. For example,
                    // "Bright" at 1.5 EV is about 2.83 times "VeryLow" at 0. A null or unknown
                    // GradingAmount leaves exposure unchanged.
                    if (colorGradingLayer)
                    {
                        colorGradingLayer.enabled.value = colorGradingValue;
                        if (GradingAmount == "VeryBright")
                        {
                            colorGradingLayer.postExposure.value = 2;
                        }
                        if (GradingAmount == "Bright")
                        {
                            colorGradingLayer.postExposure.value = 1.5f;
                        }
                        if (GradingAmount == "Medium")
                        {
                            colorGradingLayer.postExposure.value = 1f;
                        }
                        if (GradingAmount == "Low")
                        {
                            colorGradingLayer.postExposure.value = 0.5f;
                        }
                        if (GradingAmount == "VeryLow")
                        {
                            colorGradingLayer.postExposure.value = 0f;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates a fresh preset parameter on every call, even when Value matches no level. "VeryHigh"
    /// maps to Higher and "VeryLow" maps to Lower, and "VeryLow" also turns reflections off.
    /// MassApply's final PostProccessingController call pushes the result in the same pass.
    /// </summary>
    public void ScreenSpaceReflections(string Value)
    {
        SSRP = new ScreenSpaceReflectionPresetParameter();
        if (Value == "Ultra")
        {
            SSRP.value = ScreenSpaceReflectionPreset.Ultra;
            SSRPvalue = true;
        }
        if (Value == "VeryHigh")
        {
            SSRP.value = ScreenSpaceReflectionPreset.Higher;
            SSRPvalue = true;
        }
        if (Value == "High")
        {
            SSRP.value = ScreenSpaceReflectionPreset.High;
            SSRPvalue = true;
        }
        if (Value == "Medium")
        {
            SSRP.value = ScreenSpaceReflectionPreset.Medium;
            SSRPvalue = true;
        }
        if (Value == "Low")
        {
            SSRP.value = ScreenSpaceReflectionPreset.Low;
            SSRPvalue = true;
        }
        if (Value == "VeryLow")
        {
            SSRP.value = ScreenSpaceReflectionPreset.Lower;
            SSRPvalue = false;
        }
    }

    /// <summary>
    /// Sets the texture streaming budget in megabytes. "0" means auto: total graphics memory minus
    /// 256, e.g. 4096 MB gives 3840. The other strings are used as literal sizes, and an unknown
    /// string leaves the budget unchanged.
    /// </summary>
    public void SetMemoryAllocation(string Value)
    {
        if (Value == "0")
        {
            QualitySettings.streamingMipmapsMemoryBudget = SystemInfo.graphicsMemorySize - 256;
        }
        if (Value == "8196")
        {
            QualitySettings.streamingMipmapsMemoryBudget = 8196;
        }
        if (Value == "4098")
        {
            QualitySettings.streamingMipmapsMemoryBudget = 4098;
        }
        if (Value == "2048")
        {
            QualitySettings.streamingMipmapsMemoryBudget = 2048;
        }
        if (Value == "1024")
        {
            QualitySettings.streamingMipmapsMemoryBudget = 1024;
        }
        if (Value == "512")
        {
            QualitySettings.streamingMipmapsMemoryBudget = 512;
        }
    }

    /// <summary>
    /// Amount is written inside the loop, so if the scene has no probes it keeps its old value. REZ
    /// 0 disables each probe and every LightProbeGroup. Any other value enables each probe and sets
    /// its cubemap resolution, e.g. 1024 for "High".
    /// </summary>
    public void ReflectionSystem(int REZ)
    {
        ReflectionProbe[] RealtimeReflections = FindObjectsOfType<ReflectionProbe>();
        foreach (ReflectionProbe probe in RealtimeReflections)
        {
            Amount = REZ;
            if (probe)
            {
                if (REZ == 0)
                {
                    probe.enabled = false;
                    var LightProbeGr = GameObject.FindObjectsOfType<LightProbeGroup>();
                    foreach (LightProbeGroup L in LightProbeGr)
                    {
                        L.enabled = false;
                    }
                }
                else
                {
                    probe.enabled = true;
                    probe.resolution = REZ;
                }
            }
        }
    }

    /// <summary>
    /// SMAA is also set to its High quality preset. An unknown Value leaves the layer's mode as it
    /// is.
    /// </summary>
    public void antialiasingMode(string Value)
    {
        if (Value == "FXAA")
        {
            LayerCam.antialiasingMode = PostProcessLayer.Antialiasing.FastApproximateAntialiasing;
        }
        if (Value == "SMAA")
        {
            LayerCam.antialiasingMode = PostProcessLayer.Antialiasing.SubpixelMorphologicalAntialiasing;
            LayerCam.subpixelMorphologicalAntialiasing.quality = SubpixelMorphologicalAntialiasing.Quality.High;
        }
        if (Value == "OFF")
        {
            LayerCam.antialiasingMode = PostProcessLayer.Antialiasing.None;
        }
    }

    /// <summary>
    /// Thin wrappers around single QualitySettings properties, so that MasterShadowController reads
    /// as a table of values per level.
    /// </summary>
    public void QShadowResolution(ShadowResolution REZ)
    {
        QualitySettings.shadowResolution = REZ;
    }

    public void QShadowDistance(ShadowResolution Q)
    {
        QualitySettings.shadowResolution = Q;
    }

    public void QshadowDistance(int QS)
    {
        QualitySettings.shadowDistance = QS;
    }

    /// <summary>
    /// shadowNearPlaneOffset pulls the shadow near plane back by this many units to reduce shadow
    /// distortion from large triangles.
    /// </summary>
    public void QShadowPlanes(int Q)
    {
        QualitySettings.shadowNearPlaneOffset = Q;
    }

    public void QshadowmaskMode(ShadowmaskMode SM)
    {
        UnityEngine.QualitySettings.shadowmaskMode = SM;
    }

    public void QshadowCascades(int SC)
    {
        // Unity accepts 0, 2 or 4 cascades; MasterShadowController passes only these values.
        QualitySettings.shadowCascades = SC;
    }

    public void QHardOnly(ShadowQuality Shadow)
    {
        QualitySettings.shadows = Shadow;
    }

    public void PhysicsSubStates()
    {
    }

    public void AnimationQuality()
    {
    }
}
