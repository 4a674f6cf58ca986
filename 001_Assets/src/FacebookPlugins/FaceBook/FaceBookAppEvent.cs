/// <summary>
/// An empty class whose only member is a no-argument constructor.
/// </summary>
public class FaceBookAppEvent  {
		
	public FaceBookAppEvent () {
		
	}
}
