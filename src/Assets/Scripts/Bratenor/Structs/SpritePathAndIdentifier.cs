/// <summary>
/// Serializable pairing of an integer identifier with a sprite path.
/// </summary>
[System.Serializable]
public class SpritePathAndIdentifier {

	public int identifier;
	public string path;

	public SpritePathAndIdentifier(int id, string location) {
		identifier = id;
		path = location;
	}
}
