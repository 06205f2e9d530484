/*
 * Picks a graphics quality tier from the device's system memory and applies matching shader LOD,
 * texture, anti-aliasing and skinning settings. Detection and applying happen on the first read of
 * CurrentQuality, and later reads return the stored tier. SetQualityByScreen and GetGMemoryQuality
 * give other ways to rate the device, but neither applies any setting.
 */
using System;
using UnityEngine;

public class QualityManager
{

    private static Quality currentQuality = Quality.Low;
	
    public static Quality CurrentQuality
    {
        get
        {
			// Because DetectQuality sets hasInit, setting it true beforehand skips detection and
			// returns Low without applying any setting.
			if (!hasInit) 
			{
				DetectQuality();
				SetQuality();
			}
            return currentQuality;
        }
    }

    /// <summary>
    /// Set Quality Setting
    /// </summary>
    private static void SetQuality()
    {
        switch (currentQuality)
        {
            case Quality.Low:
                Shader.globalMaximumLOD = 201;
                // A limit of 1 drops the top mip level, so textures load at half resolution.
                QualitySettings.masterTextureLimit = 1;
                QualitySettings.antiAliasing = 1;
                QualitySettings.blendWeights = BlendWeights.OneBone;
                break;
            case Quality.Medium: // Normal
                Shader.globalMaximumLOD = 301;
                QualitySettings.masterTextureLimit = 0;
                QualitySettings.antiAliasing = 2;
                QualitySettings.blendWeights = BlendWeights.TwoBones;

                break;
            case Quality.High:
                Shader.globalMaximumLOD = 401;
                QualitySettings.masterTextureLimit = 0;
                QualitySettings.blendWeights = BlendWeights.TwoBones;
                QualitySettings.antiAliasing = 2;
                break;
            default:
                break;
        }


    }

	/// <summary>
	/// Public, so outside code can read it to see whether detection has run.
	/// </summary>
	public static bool hasInit=false;
    /// <summary>
    /// Set Quality Setting of the game, by our fitness calculation
    /// </summary>
    private static void DetectQuality()
    {
		hasInit=true;
        Quality qualityMemory = GetMemoryQuality();
        currentQuality = qualityMemory;
    }

    /// <summary>
    /// Get Memory Quality
    /// </summary>
    public static Quality GetMemoryQuality()
    {
        int systemMemory = SystemInfo.systemMemorySize;

        // Sizes are in megabytes: 512 gives Medium and 1024 gives High.
        if (systemMemory < 500)
        {
            return Quality.Low;
        }
        else if (systemMemory < 900)
        {
            return Quality.Medium;
        }
        else
        {
            return Quality.High;
        }
    }

    /// <summary>
    /// Get Graphics Memory Quality
    /// </summary>
    public static Quality GetGMemoryQuality()
    {
        int gMemory = SystemInfo.graphicsMemorySize;

        // Graphics memory in megabytes: 256 gives Medium.
        if (gMemory < 130)
        {
            return Quality.Low;
        }
        else if (gMemory < 300)
        {
            return Quality.Medium;
        }
        else
        {
            return Quality.High;
        }

    }

    public static void SetQualityByScreen()
    {
        // Width in pixels: 960 gives Medium; only the stored tier changes, and nothing is applied.
        if ( Screen.width < 800)
            currentQuality = Quality.Low;
        else if (Screen.width < 1000)
            currentQuality = Quality.Medium;
        else
            currentQuality = Quality.High;
    }
}
