/*
 * Keeps the best result per level and the highest passed level, and saves or loads them as XML.
 * CompleteLevel updates an existing entry only on a better score, and otherwise appends a new
 * CompletedLevel. Save and Load round-trip the public fields through XmlSerializer.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


public class CompletedLevel {
	private const float scoreFactor= 1.5f;
	
	public int level;
	public int completedcomputers;
	public int mistakes;
	public float score;
	public bool passed;
	
	
	/// <summary>
	/// XmlSerializer needs a public parameterless constructor to rebuild entries on load.
	/// </summary>
	public CompletedLevel() {
		this.level=0;
		this.completedcomputers=0;
		this.mistakes=0;
		this.score=0;
		this.passed=false;
	
	}
	
	public CompletedLevel(int pLevel, int pCompletedComputers, int pMistakes) {
		
		this.level=pLevel;
		// score starts at 0, so the entry is filled in and marked passed only for a positive
		// score; otherwise everything but level keeps its default.
		if (this.score < CalculateScore(pCompletedComputers, pMistakes)) {
			this.completedcomputers=pCompletedComputers;
			this.mistakes=pMistakes;
			this.score = CalculateScore(pCompletedComputers, pMistakes);
			this.passed=true;
		}
	}
	
	public float getScore() {
		return this.score;
	}
	
	/// <summary>
	/// Each mistake costs 1.5 computers, e.g. 10 completed with 2 mistakes scores 10 - 3 = 7.
	/// </summary>
	public static float CalculateScore(int pCompletedComputers, int pMistakes) {
		return pCompletedComputers - scoreFactor*pMistakes;
	}
	
}


public class PlayerProgress {
	
	public List<CompletedLevel> progress;
	public int highestLevelCompleted;
	
	
	public PlayerProgress() {
		progress= new List<CompletedLevel>();
	}
	
	public int GetHighestLevelCompleted() {
		return highestLevelCompleted;
	}
	
	public void CompleteLevel(int level, int completed, int mistakes) {
		// The highest level is rebuilt from every passed entry on each call.
		highestLevelCompleted=0;
		bool foundIt = false;
		foreach(CompletedLevel cl in progress) {
			if(cl.level == level) {
				foundIt=true;
				// For example, a stored score of 5 is replaced by 8 completed with 1 mistake,
				// which scores 6.5.
				if(cl.score < CompletedLevel.CalculateScore(completed, mistakes)) {
					cl.completedcomputers=completed;
					cl.mistakes=mistakes;
					cl.passed = true;
					cl.score = CompletedLevel.CalculateScore(completed, mistakes);
				}
			}
			if(cl.passed && cl.level>highestLevelCompleted) {
				highestLevelCompleted=cl.level;
			}
		}
		if(!foundIt) {
			progress.Add(new CompletedLevel(level, completed, mistakes));
			// Raised for a new level only when the new entry was passed.
			if(progress[progress.Count - 1].passed && this.highestLevelCompleted < level) {
				this.highestLevelCompleted = level;
			}
		}
	}
	
	/// <summary>
	/// Returns the first entry for the level, or null if there is none.
	/// </summary>
	public CompletedLevel GetCompletedLevelStats(int level) {
		foreach(CompletedLevel cl in progress) {
			if(cl.level == level) {
				return cl;
			}
			
		}
		return null;
	}
	
	
	public static void Save(string file, PlayerProgress toSave)
    {
        try
        {
            // FileMode.Create overwrites any existing file.
            FileStream s = File.Open(file, FileMode.Create);
            XmlSerializer xml = new XmlSerializer(toSave.GetType());
            xml.Serialize(s, toSave);
			s.Close();
        }
        catch
        {
			throw;
        }
    }

    public static PlayerProgress Load(string file)
    {
        PlayerProgress p = new PlayerProgress();
		FileStream s = null;
        try
        {
            s = File.Open(file, FileMode.Open, FileAccess.Read);
            XmlSerializer xml = new XmlSerializer(p.GetType());
            XmlReaderSettings settings = new XmlReaderSettings();
            // With no resolver, external references in the XML are not fetched.
            settings.XmlResolver = null;
            XmlReader reader = XmlReader.Create(s, settings);
            p = xml.Deserialize(reader) as PlayerProgress;
			s.Close();
			return p;
            
        }
        catch
        {
			// A missing or unreadable file gives empty progress instead of an error; an opened one is
			// closed, so it can be saved over.
			if(s != null) s.Close();
			return p;
        }
    }
}
