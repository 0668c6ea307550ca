/*
 * Each frame it reads the collector's three levels and picks the largest to tint the rim from
 * white toward blue, red or green. It then stacks the three percentages into the top and bottom
 * colours sent to the renderer's material. The comparisons order the channels so the smallest
 * level sits lowest and the largest highest, with each channel's bottom being the previous
 * channel's top.
 */
using UnityEngine;

public class SpectriteColourManager : MonoBehaviour
{
    public Renderer render;
    public Collector collector;
    // Update is called once per frame
    void LateUpdate()
    {
        float B = collector.GetB();
        float C = collector.GetC();
        float A = collector.GetA();

        // Starting from white keeps alpha at 1; every branch then overwrites all three colour
        // channels of bottom and top.
        Color rimColour = Color.white;
        Color bottomColour = Color.white;
        Color topColour = Color.white;

        // Ties fall to the later branch: when B equals C the else side runs, and when A equals the
        // level it is compared with, A loses, so the rim follows B or C.
        if (B > C)
        {
            // Here A > B > C, so the order is green, then red, then blue. With percentages C 0.2,
            // B 0.3 and A 0.5, the bands run green 0 to 0.2, red 0.2 to 0.5 and blue 0.5 to 1.0.
            if (A > B)
            {
                rimColour = Color.Lerp(Color.white, Color.blue, A);
                bottomColour.g = 0f;
                topColour.g = collector.GetPercentC();
                bottomColour.r = topColour.g;
                topColour.r = bottomColour.r + collector.GetPercentB();
                bottomColour.b = topColour.r;
                topColour.b = bottomColour.b + collector.GetPercentA();
            }
            else
            {
                rimColour = Color.Lerp(Color.white, Color.red, B);
                if (A > C)
                {
                    bottomColour.g = 0f;
                    topColour.g = collector.GetPercentC();
                    bottomColour.b = topColour.g;
                    topColour.b = bottomColour.b + collector.GetPercentA();
                    bottomColour.r = topColour.b;
                    topColour.r = bottomColour.r + collector.GetPercentB();
                }
                else
                {
                    bottomColour.b = 0f;
                    topColour.b = collector.GetPercentA();
                    bottomColour.g = topColour.b;
                    topColour.g = bottomColour.g + collector.GetPercentC();
                    bottomColour.r = topColour.g;
                    topColour.r = bottomColour.r + collector.GetPercentB();
                }
            }
        }
        else
        {
            if (A > C)
            {
                rimColour = Color.Lerp(Color.white, Color.blue, A);
                bottomColour.r = 0f;
                topColour.r = collector.GetPercentB();
                bottomColour.g = topColour.r;
                topColour.g = bottomColour.g + collector.GetPercentC();
                bottomColour.b = topColour.g;
                topColour.b = bottomColour.b + collector.GetPercentA();
            }
            else
            {
                rimColour = Color.Lerp(Color.white, Color.green, C);
                if (A > B)
                {
                    bottomColour.r = 0f;
                    topColour.r = collector.GetPercentB();
                    bottomColour.b = topColour.r;
                    topColour.b = bottomColour.b + collector.GetPercentA();
                    bottomColour.g = topColour.b;
                    topColour.g = bottomColour.g + collector.GetPercentC();
                }
                else
                {
                    bottomColour.b = 0f;
                    topColour.b = collector.GetPercentA();
                    bottomColour.r = topColour.b;
                    topColour.r = bottomColour.r + collector.GetPercentB();
                    bottomColour.g = topColour.r;
                    topColour.g = bottomColour.g + collector.GetPercentC();
                }
            }
        }
        render.material.SetColor("_Rim", rimColour);
        render.material.SetColor("_Bottom", bottomColour);
        render.material.SetColor("_Top", topColour);
    }
}
public enum Colour { A, B, C};
