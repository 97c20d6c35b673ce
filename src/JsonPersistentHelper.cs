using System.IO;
using System.Text.Json;

/// <summary>
/// Keeps an object as a JSON file. Public fields are saved as well as properties.
/// </summary>
public static class JsonPersistentHelper {
	private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

	/// <summary>
	/// The object in the file, or a new T when the file is missing.
	/// </summary>
	public static T Load<T>(string path) where T : new() {
		if (!File.Exists(path)) {
			return new T();
		}
		return JsonSerializer.Deserialize<T>(File.ReadAllText(path), _options);
	}

	/// <summary>
	/// Writes the object to the file, making its folder if needed.
	/// </summary>
	public static void Save<T>(string path, T obj) {
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
		File.WriteAllText(path, JsonSerializer.Serialize(obj, _options));
	}
}
