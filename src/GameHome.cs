/*
 * Tints the home screen's logo and touch prompt images with the active theme's header image colour
 * and its prompt text with the footer text colour, read once at Start from the Color component on
 * the GameManager object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameHome : MonoBehaviour
{
    private Color colorManager;

    public Image logoImage;
    public Image touchAnim1;
    public Image touchAnim2;
    public Image touchAnim3;
    public Text touchPlayText;
    
    void Start()
    {
        colorManager = GameObject.FindObjectOfType<GameManager>().GetComponent<Color>();

        int i = colorManager.activeColor;

        logoImage.color = colorManager.ParseHexColor32(colorManager.headerImageColors[i]);
        touchAnim1.color = colorManager.ParseHexColor32(colorManager.headerImageColors[i]);
        touchAnim2.color = colorManager.ParseHexColor32(colorManager.headerImageColors[i]);
        touchAnim3.color = colorManager.ParseHexColor32(colorManager.headerImageColors[i]);
        touchPlayText.color = colorManager.ParseHexColor32(colorManager.footerTextColors[i]);
    }
}
