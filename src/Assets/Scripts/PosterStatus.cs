/// <summary>
/// Poster status
/// </summary>
public enum PosterStatus
{
    POST_SUCCESS = 0,
    POST_FAILED,
    POST_CANCELLED
}
