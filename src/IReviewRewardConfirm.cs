/// <summary>
/// Answers of the yes/no panel when it asks for a store review for a reward.
/// </summary>
public interface IReviewRewardConfirm
{
    void Ok();
    void Cancel();
}
