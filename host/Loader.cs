/*
 * Reflection helpers behind the host's commands and scene building. Member searches a type and
 * then its base types for a field or property, and Get, Set and MemberType all resolve names
 * through it, throwing MissingMemberException when nothing matches. Fill walks the game's
 * components under a root and gives each serialized field that is null, or that refers to a
 * destroyed object, a placeholder from Placeholder, which recurses into serializable classes up to
 * a fixed depth. Parse turns command text into a typed value and Json prints values back, so a set
 * command can echo what was stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// What the engine's scene loader does for serialized data: sets fields the way the inspector
/// does, and fills every field a scene file would have left at its default.
/// </summary>
public static class Loader
{
    /// <summary>
    /// Instance members of any visibility; callers add DeclaredOnly where they walk the base types
    /// themselves.
    /// </summary>
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Each level is searched with DeclaredOnly, because a private field declared on a base class
    /// is not returned by a lookup on the derived type. At one level a field wins over a property
    /// of the same name, and the most derived level wins; null when no level has the name.
    /// </summary>
    static MemberInfo Member(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            MemberInfo f = (MemberInfo)t.GetField(name, All | BindingFlags.DeclaredOnly) ?? t.GetProperty(name, All | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        return null;
    }

    /// <summary>
    /// The declared type of the field or property, which Program uses to pick how Parse reads the
    /// text of a set command.
    /// </summary>
    public static Type MemberType(object target, string field)
    {
        MemberInfo m = Member(target.GetType(), field);
        if (m == null) throw new MissingMemberException(target.GetType().Name, field);
        return m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
    }

    public static void Set(object target, string field, object value)
    {
        MemberInfo m = Member(target.GetType(), field);
        if (m == null) throw new MissingMemberException(target.GetType().Name, field);
        // A property without a setter, or a value of the wrong type, makes the reflection call
        // throw; an exception raised inside a setter arrives wrapped in TargetInvocationException,
        // which Program unwraps before logging it.
        if (m is FieldInfo) ((FieldInfo)m).SetValue(target, value);
        else ((PropertyInfo)m).SetValue(target, value);
    }

    public static object Get(object target, string field)
    {
        MemberInfo m = Member(target.GetType(), field);
        if (m == null) throw new MissingMemberException(target.GetType().Name, field);
        // Exceptions raised inside a getter arrive wrapped the same way.
        return m is FieldInfo ? ((FieldInfo)m).GetValue(target) : ((PropertyInfo)m).GetValue(target);
    }

    public static GameObject Child(Transform parent, string name, bool ui = false)
    {
        // A UI child needs a RectTransform from the start, so it is passed to the constructor
        // instead of being added later.
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // With worldPositionStays false the new object keeps default local position, rotation and
        // scale under the parent; with a null parent it stays at the scene root.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static bool Serialized(FieldInfo f)
    {
        // Static, readonly, [NonSerialized] and delegate-typed fields are never filled, whatever
        // their visibility.
        if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
        // Otherwise a field counts only when it is public or marked [SerializeField]; a private
        // field without the attribute is left alone.
        return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
    }

    /// <summary>
    /// Fills the game's components in the hierarchy: a missing object reference gets a child named
    /// after the field with the needed component, a missing curve, list, array or serializable
    /// class an empty one, a null string "".
    /// </summary>
    public static void Fill(GameObject root)
    {
        // Passing true includes components on inactive objects, so hidden screens are filled as
        // well.
        foreach (Component c in root.GetComponentsInChildren<Component>(true))
        {
            // Transforms and every component whose type lives in the engine's own assembly are
            // skipped, so only the game's scripts are filled.
            if (c is Transform || c.GetType().Assembly == typeof(UnityEngine.Object).Assembly) continue;
            // Each class level is read with DeclaredOnly, so every field is visited once and
            // private fields of base classes are reached; the walk stops before MonoBehaviour, or
            // at the end of the chain for a type that does not derive from it.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) FillField(c, f, c.transform, 0);
        }
    }

    static void FillField(object owner, FieldInfo f, Transform at, int depth)
    {
        object v = f.GetValue(owner);
        Type ft = f.FieldType;
        // A Unity object counts as present only while it is alive, through its bool conversion;
        // any other value counts when it is not null. A boxed value-type field is never null, so
        // ints, floats and structs are never touched.
        if (v is UnityEngine.Object ? (UnityEngine.Object)v : v != null) return;
        // Placeholder may return null, which leaves the field null.
        f.SetValue(owner, Placeholder(ft, f.Name, at, depth));
    }

    static object Placeholder(Type ft, string name, Transform at, int depth)
    {
        if (ft == typeof(string)) return "";
        // A GameObject reference becomes a new child of the component's object, named after the
        // field, with a RectTransform when that object is itself UI.
        if (ft == typeof(GameObject)) return Child(at, name, at is RectTransform).gameObject;
        if (typeof(Component).IsAssignableFrom(ft))
        {
            // An abstract component type cannot be added, so the field stays null.
            if (ft.IsAbstract) return null;
            // A manager with a static instance is the scene's one: the reference points at it.
            foreach (FieldInfo sf in ft.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (sf.FieldType == ft)
                {
                    // When an object of the type already exists it is used; only when none is
                    // found does the code go on to build a new one.
                    UnityEngine.Object one = UnityEngine.Object.FindObjectOfType(ft);
                    if (one) return one;
                }
            // The child is UI when its parent is, when the type is a UI Graphic such as Text or
            // Image, or when the field itself wants a RectTransform.
            GameObject go = Child(at, name, at is RectTransform || typeof(UnityEngine.UI.Graphic).IsAssignableFrom(ft) || ft == typeof(RectTransform));
            // A Transform or RectTransform is already on the new object and cannot be added twice,
            // so the transform itself is returned.
            return ft == typeof(Transform) || ft == typeof(RectTransform) ? (object)go.transform : go.AddComponent(ft);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(ft))
        {
            // Other engine objects are built through their parameterless constructor and named
            // after the field; without such a constructor the field stays null.
            if (ft.IsAbstract || ft.GetConstructor(Type.EmptyTypes) == null) return null;
            UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(ft);
            o.name = name;
            return o;
        }
        // An empty array of the element type, e.g. a Text[] of length 0 for a Text[] field.
        if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
        if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
        if (ft == typeof(AnimationCurve)) return new AnimationCurve();
        // depth limits nesting: top-level fields are filled at depth 0, so a serializable class
        // holding a field of its own type is built at depths 0, 1 and 2, and the field at depth 3
        // stays null.
        if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null && depth < 3)
        {
            object o = Activator.CreateInstance(ft);
            // Nested fields are filled against the same transform, so any GameObject or component
            // they need becomes a child of the component's own object.
            foreach (FieldInfo f in ft.GetFields(All))
                if (Serialized(f)) FillField(o, f, at, depth + 1);
            return o;
        }
        return null;
    }

    /// <summary>Parses a typed value as the inspector takes it: numbers, booleans, enums, "x,y,z".</summary>
    public static object Parse(Type t, string s)
    {
        // Numbers are read with the invariant culture, so the decimal separator is '.' whatever
        // the machine's locale.
        CultureInfo inv = CultureInfo.InvariantCulture;
        if (t == typeof(string)) return s;
        if (t == typeof(int)) return int.Parse(s, inv);
        if (t == typeof(float)) return float.Parse(s, inv);
        if (t == typeof(double)) return double.Parse(s, inv);
        // Only "1" and "true" in any letter case give true; any other text, "yes" included, gives
        // false instead of an error.
        if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
        // Enum names match without regard to letter case.
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(Vector3) || t == typeof(Vector2))
        {
            string[] p = s.Split(',');
            // Two parts give z = 0, so "1.5,2" becomes (1.5, 2, 0), and a Vector2 drops the z.
            // Text with fewer than two parts indexes past the array and throws
            // IndexOutOfRangeException.
            Vector3 v = new Vector3(float.Parse(p[0], inv), float.Parse(p[1], inv), p.Length > 2 ? float.Parse(p[2], inv) : 0);
            return t == typeof(Vector3) ? (object)v : (Vector2)v;
        }
        // Any other member type is refused, which a set command reports as bad input.
        throw new FormatException("cannot set a " + t.Name + " from text");
    }

    /// <summary>A value as JSON: objects by name, lists as arrays, serializable classes by their fields.</summary>
    public static string Json(object v, int depth = 0)
    {
        if (v == null) return "null";
        // A destroyed engine object is false in the bool test and prints as null; a live one
        // prints only its quoted name.
        if (v is UnityEngine.Object) return (UnityEngine.Object)v ? Quote(((UnityEngine.Object)v).name) : "null";
        if (v is string) return Quote((string)v);
        if (v is bool) return (bool)v ? "true" : "false";
        if (v is Enum) return Quote(v.ToString());
        // Only these four numeric types print as bare numbers; the invariant culture keeps '.' as
        // the decimal separator.
        if (v is float || v is double || v is int || v is long) return Convert.ToString(v, CultureInfo.InvariantCulture);
        // The cut-off is checked after the scalars, so leaves print at any depth, while lists and
        // objects nested more than six levels deep print as a quoted ellipsis.
        if (depth > 6) return "\"...\"";
        // Strings are enumerable too, but they were handled above, so they never print as lists of
        // characters.
        if (v is IEnumerable)
        {
            List<string> items = new List<string>();
            foreach (object o in (IEnumerable)v) items.Add(Json(o, depth + 1));
            return "[" + string.Join(", ", items) + "]";
        }
        StringBuilder sb = new StringBuilder("{");
        // Any other value prints as its instance fields; a Vector3, for example, prints as {"x":
        // 1, "y": 2, "z": 3}.
        foreach (FieldInfo f in v.GetType().GetFields(All))
        {
            // This is the visibility rule of Serialized, except that readonly and delegate fields
            // are printed.
            if (f.IsStatic || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
            // The builder starts as "{", so a length above 1 means a field is already written and
            // needs a separator.
            if (sb.Length > 1) sb.Append(", ");
            sb.Append(Quote(f.Name)).Append(": ").Append(Json(f.GetValue(v), depth + 1));
        }
        return sb.Append("}").ToString();
    }

    /// <summary>
    /// Backslashes are doubled before quotes are escaped; in the other order the backslash added
    /// before each quote would be doubled too. a"b becomes "a\"b".
    /// </summary>
    static string Quote(string s) { return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""; }
}
