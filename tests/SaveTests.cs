/*
 * SaveData followed by LoadData into a fresh GameData restores the stored values. A data.bin that
 * holds a serialized Version instead makes LoadData throw SerializationException.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class SaveTests : GameTest {
	[Fact]
	public void SaveComesBackAndAnotherTypeIsRefused () {
		Data.setNumber ("highScore", 12);
		GameController.controller.SaveData ();
		GameController.controller.gameData = new GameData ();
		GameController.controller.LoadData ();
		Assert.Equal (12, Data.getNumber ("highScore"));
		using (var file = File.Create (Path.Combine (folder, "data.bin"))) {
			new BinaryFormatter ().Serialize (file, new Version (1, 0));
		}
		Assert.Throws<SerializationException> (() => GameController.controller.LoadData ());
	}
}
