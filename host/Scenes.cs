// The two small scenes: Splash (build index 0) and the input debug scene InputTest.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Splash holds only a canvas and SplashScreenHandler; unlike InputTest, Loader.Fill is not run on
/// it.
/// </summary>
public static class SplashScene
{
    public static void Build()
    {
        GameObject splash = new GameObject("SplashCanvas", typeof(RectTransform));
        splash.AddComponent<Canvas>();
        splash.AddComponent<SplashScreenHandler>();
    }
}

public static class InputTestScene
{
    public static void Build()
    {
        GameObject root = new GameObject("InputTest", typeof(RectTransform));
        root.AddComponent<Canvas>();
        root.AddComponent<Inputs>();
        InputHandler handler = root.AddComponent<InputHandler>();
        // Each field name is the label with a leading underscore, e.g. _InformationText, set to a
        // Text on its own UI child.
        foreach (string name in new[] { "InformationText", "ControlText", "AccelerationText", "DirectionText", "DeltaXAndDeltaY", "TouchPosition" })
            Loader.Set(handler, "_" + name, Loader.Child(root.transform, name, true).AddComponent<Text>());
        foreach (string name in new[] { "TouchBegan", "TouchEnded", "TouchMoving", "TouchStationary" })
            Loader.Set(handler, "_" + name, Loader.Child(root.transform, name, true).AddComponent<Toggle>());
        // Fill runs last, so it only reaches the fields still empty after the explicit sets.
        Loader.Fill(root);
    }
}
