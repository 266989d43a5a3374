/*
 * A serializable store of named float values that GameController saves. A missing key reads as 0,
 * so increaseNumber on a new key starts from zero, while setNumber overwrites.
 */
using System.Collections.Generic;

[System.Serializable]
public class GameData {
	Dictionary<string, float> numbers = new Dictionary<string, float>();
	Dictionary<string, string> strings = new Dictionary<string, string>();

	public float getNumber(string numberName) {
		if (numbers.ContainsKey (numberName)) {
			return numbers [numberName];
		}
		return 0;
	}

	public void increaseNumber(string key, float value) {
		if (numbers.ContainsKey (key)) {
			numbers [key] += value;
		} else {
			numbers [key] = value;
		}
	}

	public void setNumber (string key, float value) {
		numbers [key] = value;
	}
}
