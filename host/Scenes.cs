// The host's scenes, in build order, each built as its scene file would lay it out.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        EngineLoop.AddScene("Title", Title);
        EngineLoop.AddScene("Menu", () => { });
    }

    static void Title()
    {
        Make.MainCamera();
        GameObject title = Make.Obj("Title");
        title.AddComponent<ParticleSystem>();
        title.AddComponent<AudioSource>();
        title.AddComponent<CameraEffectController>();
        title.AddComponent<Title>();
    }
}
