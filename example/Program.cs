// The start: does the Unity player's part. It opens SplashMenu and reads the user's typed commands from standard
// input (see the README); what the game logs and the screen dumps go to standard output.
public static class Program
{
	public static void Main()
	{
		Host.Start("SplashMenu");
		Host.Run(System.Console.In);
	}
}
