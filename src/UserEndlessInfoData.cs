/// <summary>
/// Saved endless mode progress; a new user starts at code 1.
/// </summary>
[System.Serializable]
public class UserEndlessInfoData
{
    public int ChallengeEndlessCode = 1;
}
