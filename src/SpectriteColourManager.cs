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

        Color PColour = Color.white;
        Color sColour = Color.white;
        Color pColour = Color.white;

        if (B > C)
        {
            if (A > B)
            {
                PColour = Color.Lerp(Color.white, Color.blue, A);
                sColour.g = 0f;
                pColour.g = collector.GetPercentC();
                sColour.r = pColour.g;
                pColour.r = sColour.r + collector.GetPercentB();
                sColour.b = pColour.r;
                pColour.b = sColour.b + collector.GetPercentA();
            }
            else
            {
                PColour = Color.Lerp(Color.white, Color.red, B);
                if (A > C)
                {
                    sColour.g = 0f;
                    pColour.g = collector.GetPercentC();
                    sColour.b = pColour.g;
                    pColour.b = sColour.b + collector.GetPercentA();
                    sColour.r = pColour.b;
                    pColour.r = sColour.r + collector.GetPercentB();
                }
                else
                {
                    sColour.b = 0f;
                    pColour.b = collector.GetPercentA();
                    sColour.g = pColour.b;
                    pColour.g = sColour.g + collector.GetPercentC();
                    sColour.r = pColour.g;
                    pColour.r = sColour.r + collector.GetPercentB();
                }
            }
        }
        else
        {
            if (A > C)
            {
                PColour = Color.Lerp(Color.white, Color.blue, A);
                sColour.r = 0f;
                pColour.r = collector.GetPercentB();
                sColour.g = pColour.r;
                pColour.g = sColour.g + collector.GetPercentC();
                sColour.b = pColour.g;
                pColour.b = sColour.b + collector.GetPercentA();
            }
            else
            {
                PColour = Color.Lerp(Color.white, Color.green, C);
                if (A > B)
                {
                    sColour.r = 0f;
                    pColour.r = collector.GetPercentB();
                    sColour.b = pColour.r;
                    pColour.b = sColour.b + collector.GetPercentA();
                    sColour.g = pColour.b;
                    pColour.g = sColour.g + collector.GetPercentC();
                }
                else
                {
                    sColour.b = 0f;
                    pColour.b = collector.GetPercentA();
                    sColour.r = pColour.b;
                    pColour.r = sColour.r + collector.GetPercentB();
                    sColour.g = pColour.r;
                    pColour.g = sColour.g + collector.GetPercentC();
                }
            }
        }
        render.material.SetColor("_Rim", PColour);
        render.material.SetColor("_Bottom", sColour);
        render.material.SetColor("_Top", pColour);
    }
}
public enum Colour { A, B, C};
