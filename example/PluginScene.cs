using BrivaRex;
using BrivaRex.UI.Feedback;
using BrivaRex.UI.Parentalgate;
using BrivaRex.UI.RateUs;
using UnityEngine;

// The plugin object as a scene holds it: PluginManager + PluginResources with its localization and four
// dialog templates as children (the gate with its question, answer and digit buttons), built inactive and
// then activated. Shared by the example and the tests.
public static class PluginScene
{
    public static PluginManager Build()
    {
        var go = new GameObject("PluginManager");
        go.SetActive(false);
        var manager = go.AddComponent<PluginManager>();
        var resources = go.AddComponent<PluginResources>();
        resources.Localization = Resources.Load<TextAsset>("Localization");
        resources.RateUsDialog = Template<RateUsDialog>("RateUsDialog", go, 2);
        resources.RateUsDialog.rateUsDialog = resources.RateUsDialog.transform;
        resources.ParentalGate = Template<ParentalGate>("ParentalGate", go);
        var gate = resources.ParentalGate.transform;
        PlayScene.Add<UnityEngine.UI.Text>("Question", gate, 0, 0, 0).gameObject.AddComponent<QuestionText>();
        PlayScene.Add<UnityEngine.UI.Text>("Answer", gate, 0, 0, 0).gameObject.AddComponent<AnswerText>();
        for (int i = 0; i < 10; i++) PlayScene.Add<PGButton>(i.ToString(), gate, 0, 0, 0);
        resources.Feedback = Template<Feedback>("Feedback", go);
        resources.RateUsStar = Template<RateUs>("RateUs", go, 4);
        go.SetActive(true);
        return manager;
    }

    // A dialog template with its Text children (the button and heading texts its prefab holds).
    static T Template<T>(string name, GameObject parent, int texts = 0) where T : Component
    {
        var go = PlayScene.Add<T>(name, parent.transform, 0, 0, 0);
        for (int i = 0; i < texts; i++) PlayScene.Add<UnityEngine.UI.Text>("Text" + i, go.transform, 0, 0, 0);
        return go;
    }
}
