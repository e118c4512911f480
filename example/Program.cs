// The start: does Unity's part for the game. It builds the "Menu" and play scenes in code, wires
// every public field as a scene would, runs frames and presses buttons by name.
// Usage: dotnet run --project example -- Menu Blade3 (scene, then steps; see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The loaded scene's script: BladePurchase in "Menu", GameManager in "Play".
    /// </summary>
    public static MonoBehaviour script;

    /// <summary>
    /// Loads a scene as Unity loads the first one, and runs its first frame.
    /// </summary>
    public static void Start(string scene)
    {
        Application.levels = new[] { "Menu", "Play" };
        Application.loader = Build;
        Application.LoadLevel(scene);
        PlayerLoop.Run(PlayerLoop.frameTime);
    }

    static void Build(int level)
    {
        if (level == 0)
        {
            var shop = Wire(new GameObject("BladePurchase").AddComponent<BladePurchase>());
            shop.lowninjacoin.AddComponent<DieAftersec>();
            shop.lowninjacoin.SetActive(false);
            script = shop;
            return;
        }
        new GameObject("AD") { tag = "AD" }.AddComponent<AdmofiUIManager>();
        var game = new GameObject("GameManager");
        game.AddComponent<AudioSource>();
        var manager = Wire(game.AddComponent<GameManager>());
        manager.render.gameObject.tag = "BG";
        manager.render.gameObject.AddComponent<BGMOVE>();
        manager.blade.AddComponent<Blade>();
        manager.bonus.AddComponent<DieAfter2sec>();
        manager.lowbalance.AddComponent<DieAftersec>();
        manager.TargetShow.AddComponent<CanvasGroup>();
        manager.TargetShow.AddComponent<ImageComeGi>();
        foreach (var enemy in manager.enemy)
        {
            enemy.AddComponent<MakeInvisible>();
            new GameObject(enemy.name + ".body").transform.parent = enemy.transform;
            enemy.SetActive(false);
        }
        foreach (var panel in new[] { manager.ResultDisp, manager.Gameover, manager.ResumeObject, manager.lowbalance,
            manager.nad, manager.bonus, manager.overOb, manager.Status, manager.RestartButton, manager.HomeButton })
        {
            panel.SetActive(false);
        }
        script = manager;
    }

    /// <summary>
    /// Gives each public field an object, component or blank art named after it.
    /// </summary>
    static T Wire<T>(T script) where T : MonoBehaviour
    {
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => !f.FieldType.IsValueType))
        {
            if (!field.FieldType.IsArray)
            {
                field.SetValue(script, Make(field.FieldType, field.Name));
                continue;
            }
            var type = field.FieldType.GetElementType();
            var array = Array.CreateInstance(type, field.Name switch { "enemy" => 8, "mat" => 5, "tt" => 2, "teamlist" => 4, _ => 0 });
            for (int i = 0; i < array.Length; i++) array.SetValue(Make(type, field.Name + "[" + i + "]"), i);
            field.SetValue(script, array);
        }
        return script;
    }

    static object Make(Type type, string name)
    {
        if (type == typeof(GameObject)) return new GameObject(name);
        if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name).AddComponent(type);
        var art = (UnityEngine.Object)Activator.CreateInstance(type);
        art.name = name;
        return art;
    }

    /// <summary>
    /// One step: "wait:S", "background", or a button press, "Method" or "Object.Method", with
    /// ":n" for an int argument. A press is followed by one frame, as a tap is.
    /// </summary>
    public static void Step(string step)
    {
        string[] parts = step.Split(':');
        if (parts[0] == "wait")
        {
            PlayerLoop.Run(float.Parse(parts[1], CultureInfo.InvariantCulture));
            return;
        }
        if (step == "background")
        {
            PlayerLoop.ApplicationPause(true);
        }
        else
        {
            string[] names = parts[0].Split('.');
            var target = names.Length == 1 ? script : GameObject.Find(names[0]).GetComponent<MonoBehaviour>();
            target.GetType().GetMethod(names[names.Length - 1])
                .Invoke(target, parts.Length > 1 ? new object[] { int.Parse(parts[1]) } : null);
        }
        PlayerLoop.Run(PlayerLoop.frameTime);
    }

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Menu");
        foreach (var step in args.Skip(1)) Step(step);
        foreach (var shown in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            var label = shown.GetComponent<Text>();
            var group = shown.GetComponent<CanvasGroup>();
            var background = shown.GetComponent<Renderer>();
            Console.WriteLine(shown.gameObject.name + (label != null ? ": " + label.text : " at " + shown.position)
                + (group != null ? " alpha " + group.alpha : "")
                + (background != null ? " " + background.material.name + " offset " + background.material.mainTextureOffset.x : ""));
        }
    }
}
