/// <summary>
/// Static string keys for level six tutorial steps; not readonly, so reassignable at runtime.
/// </summary>
public static class TutorialLocalisationKeys {
    public static string LVL6_STEP1 = "Tutorial.Level06.Step1";
    public static string LVL6_STEP1tap = "Tutorial.Level06.Step1+tap";
    public static string LVL6_STEP2 = "Tutorial.Level06.Step2";
}
