/// <summary>
/// Life of a flick ball: it falls in (Coming), waits for the flick (Ready), then flies (Flicked).
/// </summary>
public enum States
{
	Coming,
	Ready,
	Flicked
}
