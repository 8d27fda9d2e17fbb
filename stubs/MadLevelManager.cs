// Small working replacement of the Mad Level Manager asset, written from its callers in the scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

namespace MadLevelManager {

	/// <summary>
	/// The game's levels and groups, read from MadLevelConfiguration.json.
	/// </summary>
	public class MadLevelConfiguration {
		public List<Level> levels;
		public List<Group> groups;

		public class Level {
			public string name, sceneName, arguments;
			public MadLevel.Type type;
			public int groupId, order;
			public string[] extensions = new string[0];
		}

		public class Group { public int id; public string name; }

		public Level FindLevelByName(string name) { return levels.Find(l => l.name == name); }
		public Group FindGroupByName(string name) { return groups.Find(g => g.name == name); }
	}

	/// <summary>
	/// Loads levels by name and tells where the current one stands in its group.
	/// </summary>
	public static class MadLevel {
		[JsonConverter(typeof(JsonStringEnumConverter))]
		public enum Type { Level, Other }

		static MadLevelConfiguration configuration;
		static int extension;
		public static string currentLevelName, arguments;

		public static MadLevelConfiguration activeConfiguration {
			get {
				if (configuration == null) {
					string json = File.ReadAllText(AppContext.BaseDirectory + "MadLevelConfiguration.json");
					configuration = JsonSerializer.Deserialize<MadLevelConfiguration>(json, new JsonSerializerOptions { IncludeFields = true });
				}
				return configuration;
			}
		}

		static MadLevelConfiguration.Level current { get { return activeConfiguration.FindLevelByName(currentLevelName); } }
		public static string currentGroupName { get { return activeConfiguration.groups.Find(g => g.id == current.groupId).name; } }
		public static bool hasExtension { get { return current.extensions.Length > 0; } }

		public static void LoadLevelByName(string name) {
			MadLevelConfiguration.Level level = activeConfiguration.FindLevelByName(name);
			currentLevelName = name;
			arguments = level.arguments;
			extension = 0;
			Application.LoadLevel(level.sceneName);
		}

		// The current level's extension scenes, one after another.
		public static bool CanContinue() { return extension < current.extensions.Length; }
		public static void Continue() { Application.LoadLevel(current.extensions[extension++]); }

		static MadLevelConfiguration.Level NextInGroup(Type type) {
			var from = current;
			return activeConfiguration.levels.Where(l => l.groupId == from.groupId && l.type == type && l.order > from.order).OrderBy(l => l.order).FirstOrDefault();
		}

		public static bool HasNextInGroup(Type type) { return NextInGroup(type) != null; }
		public static void LoadNextInGroup(Type type) { LoadLevelByName(NextInGroup(type).name); }
	}

	/// <summary>
	/// The player's progress, kept in PlayerPrefs so that it outlives the scene.
	/// </summary>
	public static class MadLevelProfile {
		public static void SetCompleted(string level, bool completed) { PlayerPrefs.SetInt(level + " completed", completed ? 1 : 0); }
	}
}
