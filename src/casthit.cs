/// <summary>
/// Groups an int index, a float distance and a string name.
/// </summary>
internal struct casthit
{
	public int index;

	public float distance;
	public string name;
}
