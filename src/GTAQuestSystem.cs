/// <summary>
/// Tells its listeners how each quest ends.
/// </summary>
public static class GTAQuestSystem
{
    public static event System.Action<bool> OnQuestCompleted;

    public static void QuestCompleted(bool success)
    {
        if (OnQuestCompleted != null)
            OnQuestCompleted(success);
    }
}
