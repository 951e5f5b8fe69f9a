/*
 * Holds a status code and a list of GoogleGame entries, exposed only through getters.
 */
using System.Collections.Generic;

public class GoogleGames
{
    private int mStatusCode;
    private List<GoogleGame> mGames;
	
	public GoogleGames() {}

    public int GetStatusCode() {
        return mStatusCode;
    }

    public List<GoogleGame> GetGames() {
        return mGames;
    }
}
