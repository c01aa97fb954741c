using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's level as a new start of the program would: the static state of the
/// game and the engine is set back to its first values, and the log is caught.
/// </summary>
static class Play
{
	public const float Frame = 1 / 60f;
	public static StringWriter Log;
	static readonly List<(FieldInfo field, object value)> statics = FirstValues();

	static List<(FieldInfo, object)> FirstValues()
	{
		Assembly[] game = { typeof(GameplayController).Assembly, typeof(Level).Assembly };
		return game.SelectMany(a => a.GetTypes()).SelectMany(t => new[] { t, t.BaseType })
			.Where(t => t != null && game.Contains(t.Assembly) && !t.ContainsGenericParameters).Distinct()
			.SelectMany(t =>
			{
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			})
			.Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToList();
	}

	public static void Reset()
	{
		foreach((FieldInfo field, object value) in statics)
		{
			if(!field.IsInitOnly) field.SetValue(null, value);
			(value as IDictionary)?.Clear();
			(value as IList)?.Clear();
		}
		Log = new StringWriter();
		System.Console.SetOut(Log);
	}

	/// <summary>A new start, before its first frame.</summary>
	public static void Fresh()
	{
		Reset();
		Level.Boot();
	}

	/// <summary>Climbs, with the game started, until the named segment holds the player.</summary>
	public static void ClimbTo(string segment)
	{
		for(int frame = 0; frame < 60 * 30 && TerrainSpawner.Instance.currSegment.name != segment; frame++) Engine.Step(Frame);
		Xunit.Assert.Equal(segment, TerrainSpawner.Instance.currSegment.name);
	}

	public static GameObject Player { get { return GameplayController.Instance.player; } }
}
