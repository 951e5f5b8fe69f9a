/*
 * Player record filled from a parsed JSON dictionary by overriding FromJSON; the getters then
 * return the stored id, display name and timestamp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GooglePlayer : JSONObject {
    private string mPlayerId;
    private string mDisplayName;
    private long mRetrievedTimestamp;
	
	public GooglePlayer() {}

    public string GetPlayerId() {
        return mPlayerId;
    }

    public string GetDisplayName() {
        return mDisplayName;
    }

    public long GetRetrievedTimestamp() {
        return mRetrievedTimestamp;
    }

    public override void FromJSON (IDictionary jSonDict){
        // string.Empty and -1 are the default values handed to each lookup.
        mPlayerId = JSONObject.GetValueFromDict< string >(jSonDict, "playerId", string.Empty, true);
        mDisplayName = JSONObject.GetValueFromDict< string >(jSonDict, "displayName", string.Empty, true);
        mRetrievedTimestamp = JSONObject.GetLongValueFromDict(jSonDict, "timestamp", -1);
    }
}
