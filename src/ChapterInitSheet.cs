/*
 * One chapter's name and level count, kept in a static table keyed by chapterNumber; Get throws
 * KeyNotFoundException for an absent chapter.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class ChapterInitSheet
{
	public int chapterNumber;
	public string name;
	public int numberOfLevelInChapter;

	static Dictionary<int, ChapterInitSheet> dictionary = new Dictionary<int, ChapterInitSheet>();

	public static ChapterInitSheet Get(int chapterNumber)
	{
		return dictionary[chapterNumber];
	}

	
	public static Dictionary<int, ChapterInitSheet> GetDictionary()
	{
		return dictionary;
	}
}
