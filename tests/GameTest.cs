using System;
using System.Reflection;
using UnityEngine;

// Each test starts from a fresh game: no objects, empty saved data, every static of the game back to its start value.
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        foreach (Type type in typeof(Control).Assembly.GetTypes())
        {
            if (type.Namespace != null || type.ContainsGenericParameters) continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            if (type.TypeInitializer != null) type.TypeInitializer.Invoke(null, null);
        }
        Views.Register();
    }

    // The first scene, run past the splash: the main menu is up.
    protected void Launch()
    {
        Application.LoadLevel("Main");
        Engine.Run(7);
    }

    protected static void Tap(string name)
    {
        Input.Tap();
        GameObject.Find(name).GetComponent<CGMButton>().Tap();
        Engine.Step();
    }
}
