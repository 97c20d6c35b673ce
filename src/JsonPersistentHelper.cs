using System.IO;
using System.Text.Json;

/// <summary>
/// Keeps an object as a JSON file. Public fields are saved as well as properties.
/// </summary>
public static class JsonPersistentHelper {
	private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

	/// <summary>
	/// The object in the file, or a new T when the file is missing, empty or not readable JSON.
	/// </summary>
	public static T Load<T>(string path) where T : new() {
		if (string.IsNullOrEmpty(path) || !File.Exists(path)) {
			return new T();
		}
		try {
			T result = JsonSerializer.Deserialize<T>(File.ReadAllText(path), _options);
			return result == null ? new T() : result;
		} catch (JsonException) {
			return new T();
		}
	}

	/// <summary>
	/// Writes the object to the file, making its folder if needed.
	/// </summary>
	public static void Save<T>(string path, T obj) {
		string folder = Path.GetDirectoryName(Path.GetFullPath(path));
		if (!string.IsNullOrEmpty(folder)) {
			Directory.CreateDirectory(folder);
		}
		File.WriteAllText(path, JsonSerializer.Serialize(obj, _options));
	}
}
