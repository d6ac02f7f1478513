using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace twitter_text {
	public class extractor {

	  public static System.Collections.Generic.List<String> extractMentionedScreennames(String text)
	  {
		// Null input returns null rather than an empty list.
		if (text == null)
		{
			return null;
		}

		System.Collections.Generic.List<String> screenNamesOnly = new System.Collections.Generic.List<String>();

		foreach (System.Text.RegularExpressions.Match matchResult in twitter_text.Regex.EXTRACT_MENTIONS.Matches(text))
		{
            // A mention is dropped when the text right after it matches SCREEN_NAME_MATCH_END.
            String afterScreenName = text.Substring(matchResult.Length + matchResult.Index);
			System.Text.RegularExpressions.Match afterScreenNameMatch = twitter_text.Regex.SCREEN_NAME_MATCH_END.Match(afterScreenName);
			if (afterScreenNameMatch.Success)
			{
				// If the screen name is followed by additional text do not include the screen name
				continue;
			}

    		// Only the username group is kept, not the whole match.
    		screenNamesOnly.Add(matchResult.Groups[twitter_text.Regex.EXTRACT_MENTIONS_GROUP_USERNAME].Value);
		}
		return screenNamesOnly;
	  }

    /**
     * Extract URL references from an Tweet
     *
     * @param text of the Tweet to be processed
     * @return list of URLs referenced. if no URL references where found, the List is empty.
     */

    public static List<string> extractURLs(string text) {

      // Null gives null; no matches give an empty list.
      if (text == null) { return null; }

      var urlsOnly = new List<string>();

      foreach (System.Text.RegularExpressions.Match matchResult in twitter_text.Regex.VALID_URL.Matches(text)) {
        urlsOnly.Add(matchResult.Groups[twitter_text.Regex.VALID_URL_GROUP_URL].Value);
      }
      return urlsOnly;
    }
  }
}
