/// <summary>
/// Kinds of server modal entry content: none, short text, long text or a banner image.
/// </summary>
public enum ServerModalEntryType
{
  NONE,
  SHORT_TEXT,
  LONG_TEXT,
  BANNER_IMAGE
};
