// Stand-in for the Java ad plug-in the button is pointed at: an ad service, not rebuilt here.
public static class Ads {
    public static bool ready;
    public static int shown;
    public static bool isReady() => ready;
    public static void show() => shown++;
}
