public class variables {
	
	// Read by logo from the saved lastAudio.lcf; both outlive scene loads.
	public static bool audioEnabled = true;
	public static int level = 1;
}
