/// <summary>
/// Static state kept across scene loads: tries left and volume.
/// </summary>
public static class DataHolder
    {
        public static int tries = 3; 
        public static float volume=5f;

}
