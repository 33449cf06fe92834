/*
 * Declares the data source choices and popup gravity values; the gravity members carry explicit,
 * non-sequential numbers.
 */
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
        
    }

    public enum Gravity {
		TOP = 48,
		BOTTOM = 80,
		LEFT = 3,
		RIGHT = 5,
		CENTER_HORIZONTAL = 1
	}

}
