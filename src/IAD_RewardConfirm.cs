/// <summary>
/// Yes answer of the yes/no panel for watching an ad for a reward.
/// </summary>
public interface IAD_RewardConfirm
{
    void Ok();
}
