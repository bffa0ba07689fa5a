/// <summary>
/// Values shared by the gameplay scripts.
/// </summary>
public class Constants {

    /// <summary>
    /// TimeerScript counts down only while this is true. GameControl.objectiveok sets it and
    /// GameCompleteScript clears it when the level ends.
    /// </summary>
    public static bool starttime;
}
