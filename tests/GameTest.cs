using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// Each test starts from a fresh game: no objects, empty saved data, every static of the game back to its start value.
public abstract class GameTest
{
    static Dictionary<FieldInfo, object> start;

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        if (start == null)
        {
            start = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(Control).Assembly.GetTypes())
            {
                if (type.Namespace != null || type.ContainsGenericParameters) continue;
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsLiteral && !field.IsInitOnly) start[field] = Fresh(field.GetValue(null));
            }
        }
        foreach (KeyValuePair<FieldInfo, object> field in start) field.Key.SetValue(null, Fresh(field.Value));
        Views.Register();
    }

    // A copy of a start value, so that no test sees what an earlier one put in a list or record.
    static object Fresh(object value)
    {
        if (value == null || value is string || value is Delegate || value is UnityEngine.Object || value.GetType().IsValueType) return value;
        if (value is ICloneable copy) return copy.Clone();
        return Activator.CreateInstance(value.GetType(), value.GetType().IsGenericType ? new[] { value } : null);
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
