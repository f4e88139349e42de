/*
 * Applies a colour theme to shared materials and UI elements using one index into many parallel
 * arrays of hex colour strings, then refreshes environment lighting. Start picks a random theme;
 * GameHome reads activeColor to tint its own images. ParseHexColor32 turns each string into a
 * Color32. Every colour array needs an entry for each index of headerTextColors, and
 * objectsMatarials needs slots 0 to 7.
 */
using UnityEngine;
using UnityEngine.UI;

public class Color : MonoBehaviour
{
    public Material[] objectsMatarials;
    public string[] collectColors1, collectColors2, confettiColors;
    public string[] endColors1, endColors2, roadColors1, roadColors2;
    public string[] skyboxColors, startColors1, startColors2;
    public string[] headerTextColors, headerImageColors;
    public Text[] headerTexts;
    public Image[] headerImages;
    public string[] footerTextColors, footerImageColors;
    public Text[] footerTexts;
    public Image[] footerImages;
    public string[] gameButtonsTextColors, gameButtonsImageColors, gameButtonsIconColors;
    public Text[] gameButtonsTexts;
    public Image[] gameButtonsImages, gameButtonsIcons;
    public Text titleText;
    public string[] titleTextColor;
    public Image ballSelectBg;
    public Text[] ballSelectTexts;
    public string[] ballSelectTextsColor;
    public Image[] ballSelectImages;
    public string[] ballSelectImagesColor;
    public string[] collectEffectColor;

    /// <summary>
    /// Index of the theme in use, read by other scripts.
    /// </summary>
    public int activeColor;
    private int lastColor;

    void Start()
    {
        ChangeThemeColor(false);
    }

    /// <summary>
    /// manual forces theme 0, otherwise a random index is drawn; a result equal to the previous
    /// theme is moved by one, up in the lower half and down otherwise, so with six themes a repeat
    /// of 2 becomes 3 and a repeat of 5 becomes 4.
    /// </summary>
    public void ChangeThemeColor(bool manual)
    {
        lastColor = activeColor;
        int i = 0;
        if (manual)
            i = 0;
        else
            i = UnityEngine.Random.Range(0, headerTextColors.Length);

        activeColor = i;
        if (lastColor == activeColor && activeColor <= (headerTextColors.Length / 2))
        {
            i++;
            activeColor = i;
        }
        else if (lastColor == activeColor && activeColor > (headerTextColors.Length / 2))
        {
            i--;
            activeColor = i;
        }
        //Texts Changes
        foreach (var item in headerTexts)
        {
            item.color = ParseHexColor32(headerTextColors[i]);
        }
        foreach (var item in headerImages)
        {
            item.color = ParseHexColor32(headerImageColors[i]);
        }
        //Collect Color
        objectsMatarials[0].SetColor("_Color", ParseHexColor32(collectColors1[i]));
        // Material slots are fixed: 0 takes collectColors, 1 confettiColors, 2 endColors, 3
        // roadColors, 4 skyboxColors, 5 startColors, 6 opaque white and 7 collectEffectColor.
        objectsMatarials[0].SetColor("_EmissionColor", ParseHexColor32(collectColors2[i]));
        //Backcround Color
        objectsMatarials[4].SetColor("_Tint", ParseHexColor32(skyboxColors[i]));
        //Confetti Color
        objectsMatarials[1].SetColor("_TintColor", ParseHexColor32(confettiColors[i]));
        //Next area bkg
        ballSelectBg.color = ParseHexColor32(skyboxColors[i]);
        foreach (var item in ballSelectTexts)
        {
            item.color = ParseHexColor32(ballSelectTextsColor[i]);
        }
        foreach (var item in ballSelectImages)
        {
            item.color = ParseHexColor32(ballSelectImagesColor[i]);
        }
        objectsMatarials[6].SetColor("_Color", ParseHexColor32("FFFFFFFF"));
        //End and Road Colors
        objectsMatarials[3].SetColor("_Color", ParseHexColor32(roadColors1[i]));
        objectsMatarials[3].SetColor("_FogColor", ParseHexColor32(roadColors2[i]));
        objectsMatarials[5].SetColor("_Color", ParseHexColor32(startColors1[i]));
        objectsMatarials[5].SetColor("_FogColor", ParseHexColor32(startColors2[i]));
        objectsMatarials[2].SetColor("_Color", ParseHexColor32(endColors1[i]));
        objectsMatarials[2].SetColor("_FogColor", ParseHexColor32(endColors2[i]));
        titleText.color = ParseHexColor32(titleTextColor[i]);

        objectsMatarials[7].SetColor("_TintColor", ParseHexColor32(collectEffectColor[i]));

        foreach (var item in footerTexts)
        {
            item.color = ParseHexColor32(footerTextColors[i]);
        }
        foreach (var item in footerImages)
        {
            item.color = ParseHexColor32(footerImageColors[i]);
        }
        foreach (var item in gameButtonsTexts)
        {
            item.color = ParseHexColor32(gameButtonsTextColors[i]);
        }
        foreach (var item in gameButtonsImages)
        {
            item.color = ParseHexColor32(gameButtonsImageColors[i]);
        }
        foreach (var item in gameButtonsIcons)
        {
            item.color = ParseHexColor32(gameButtonsIconColors[i]);
        }

        // Environment lighting is recomputed after the material changes.
        DynamicGI.UpdateEnvironment();
    }

    /// <summary>
    /// Expects at least eight hex digits in RRGGBBAA order: "FF8000FF" gives (255, 128, 0, 255); a
    /// shorter string makes Substring throw.
    /// </summary>
    public Color32 ParseHexColor32(string hexString)
    {
        string R = hexString.Substring(0, 2);
        string G = hexString.Substring(2, 2);
        string B = hexString.Substring(4, 2);
        string A = hexString.Substring(6, 2);
        return new Color32(HextoRgb(R), HextoRgb(G), HextoRgb(B), HextoRgb(A));
    }
    public byte HextoRgb(string hexValue)
    {
        // A two-digit pair parses to 0 to 255, so ToByte stays in range; a non-hex pair throws a
        // FormatException.
        return System.Convert.ToByte(int.Parse(hexValue, System.Globalization.NumberStyles.HexNumber));
    }
}
