public partial class IngameMenuNotification
{
    /// <summary>
    /// Rewrites the text only when the cached value differs. For example, coinGet 5 against coin 3
    /// sets "5".
    /// </summary>
    public virtual void ShowCoin()
    {
        if (coin != Control.coinGet)
        {
            coin = Control.coinGet;
            coinTextMesh.text = "" + coin;
        }
    }

    /// <summary>
    /// Same caching for the score text.
    /// </summary>
    public virtual void ShowScore()
    {
        if (score != Control.score)
        {
            score = Control.score;
            scoreTextMesh.text = "" + score;
        }
    }
}
