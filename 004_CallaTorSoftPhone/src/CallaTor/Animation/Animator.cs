/*
 * Plays named sequences of bitmap frames in a PictureBox, holding each frame for its own delay. A
 * sequence is built in three steps: startNewSequence opens a list, addFrame appends frames to it,
 * and endNewSequence stores the list under its name in allSequences. playSequence(name) picks a
 * stored list and resets it to its start, playSequence() resumes it, and stopPlaying halts the
 * timer but keeps the frame position. A Windows Forms timer calls onTimerEvent every timerPeriod
 * milliseconds; each call counts down the current frame's time and then steps forward or backward,
 * wrapping at either end. The builder and player methods lock on the instance so they do not
 * interleave with a tick.
 */
namespace CallaTor.Animation
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Threading;
	using System.Collections;
	using System.Diagnostics;


	public class Animator
	{

		public bool PlayForward
		{
			get{return playForward;}
			set{playForward = value;}
		}

		/// <summary>
		/// This value is both the timer interval and the amount taken off timeToSwitch on each
		/// tick, so frame timing assumes a tick arrives about every 10 ms.
		/// </summary>
		protected	const int			timerPeriod = 10;
		protected	PictureBox			drawArea = null;
		/// <summary>
		/// Holds the Frame objects being built between startNewSequence and endNewSequence. It is
		/// null when no sequence is open, and addFrame then ignores frames.
		/// </summary>
		protected	ArrayList			currentSequence = null;
		protected	string				currentSequenceName = null;
		/// <summary>
		/// Maps each sequence name to its ArrayList of Frame objects; it is empty until the first
		/// endNewSequence.
		/// </summary>
		protected	Hashtable			allSequences = new Hashtable();
		protected	ArrayList			playingSequence = null;
		protected	System.Windows.Forms.Timer				freeRunningTimer;
		/// <summary>
		/// Index into playingSequence of the frame now on display, or -1 until the first tick of a
		/// newly selected sequence.
		/// </summary>
		protected	int					playingFrame = 0;
		/// <summary>
		/// Milliseconds left for the current frame; it starts at -1 so that the very first tick
		/// switches frames at once.
		/// </summary>
		protected	long				timeToSwitch = -1;


		protected	bool				playForward = true;
		private		bool				timerRunning = false;
		private		bool				changingProperties = false;

		/// <summary>
		/// Initializes a new Animator that renders in the given PictureBox.
		/// </summary>
		/// <param name="drawArea">PictureBox to be modified for animation</param>
		public Animator(PictureBox drawArea)
		{
			this.drawArea = drawArea;
			freeRunningTimer = new System.Windows.Forms.Timer();
			freeRunningTimer.Tick += new EventHandler(onTimerEvent);
			freeRunningTimer.Interval = timerPeriod;
		}

		~Animator()
		{
			freeRunningTimer.Stop();
			timerRunning = false;
		}

		/// <summary>
		/// Creates a new Animation sequence which can then be created by calling
		/// addFrame with the bitmaps that make up the sequence.  When you are done
		/// with the sequence call endNewSequence.
		/// </summary>
		/// <param name="sequenceName">Name of the new animation sequence.</param>
		public void startNewSequence(string sequenceName)
		{
			try
			{
				Monitor.Enter(this);
				// Opening a new sequence while one is still being built first stores the old one
				// under its own name.
				if (currentSequence != null)
				{
					endNewSequence();
				}
				currentSequence = new ArrayList();
				currentSequenceName = sequenceName;
			}
			catch (Exception e)
			{
				Console.WriteLine("Animator::startNewSequence(), exception: {0}",e.Message);
			}
			finally
			{
				Monitor.Exit(this);
			} // try
			
		}

		/// <summary>
		/// Marks the end of the animation sequence that has been previously started.  Any
		/// Frames added after this call will have no effect on the results.
		/// </summary>
		public void endNewSequence()
		{
			try
			{
				Monitor.Enter(this);
				if (allSequences == null)
				{
					allSequences = new Hashtable();
				}
				// Hashtable.Add throws on a null name or a name already stored; the catch only
				// logs this, and currentSequence is then left as it was.
				allSequences.Add(currentSequenceName, currentSequence);
				currentSequence = null;
			}
			catch (Exception e)
			{
				Console.WriteLine("Animator::endNewSequence(), exception: {0}",e.Message);
			}
			finally
			{
				Monitor.Exit(this);
			}

		}

		/// <summary>
		/// Adds a new bitmap that represents a new Frame in an animation.  The frame
		/// will not be shown by itself, but only as part of a larger animation.  The delay
		/// time tells the animation how long to show this particular frame.
		/// </summary>
		/// <param name="frame">Bitmap image to be used as a Frame of animation.</param>
		/// <param name="delayTime">Time to show this Frame.</param>
		public void addFrame(Bitmap frame, long delayTime)
		{
			try
			{
				Monitor.Enter(this);
				// Frames are dropped when no sequence is open or when the bitmap is null.
				if (currentSequence != null && frame != null)
				{
					// Delays shorter than one tick are raised to timerPeriod, so every frame is
					// shown for at least one tick.
					if (delayTime < timerPeriod)
					{
						delayTime = timerPeriod;
					}
					Frame aFrame = new Frame(frame, delayTime);
					currentSequence.Add(aFrame);

				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Animator::addFrame(), exception: {0}",e.Message);
			}
			finally
			{
				Monitor.Exit(this);
			} // try
		}

		/// <summary>
		/// Have the Animator stop playing the last sequence.  The last sequence can be started
		/// again using playSequence without any properties of the old animation being lost.
		/// </summary>
		/// <returns>A true return value indicates that the sequence has been stopped.</returns>
		public bool stopPlaying()
		{
			// Returns whether the timer was running; playingFrame and playingSequence are kept, so
			// playSequence() resumes from the same frame.
			bool previousTimerState = timerRunning;
			freeRunningTimer.Stop();
			timerRunning = false;
			return previousTimerState;
		}

		/// <summary>
		/// Plays the loaded sequence.  If there is no loaded sequence no action will be taken.  If
		/// the sequence has not been stopped since the last time a sequence was played this will have
		/// the same effect as pressing the play button.  If the sequence has been stopped previously
		/// then the animation will resume from where it left off.
		/// </summary>
		/// <returns>True if a new animation sequence has been started.</returns>
		public bool playSequence()
		{
			try
			{
				Monitor.Enter(this);
				if (playingSequence != null)
				{
					// An index that is out of range is wrapped back to the first frame before the
					// timer resumes.
					if (playingFrame >= playingSequence.Count)
					{	
						playingFrame = 0;
					}
					freeRunningTimer.Start();
					timerRunning = true;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Animator::playSequence(), exception: {0}",e.Message);
			}
			finally
			{
				Monitor.Exit(this);
			}
			return true;
		}

		/// <summary>
		/// Plays the sequence specified by the name.  If no sequence is found with that given name, the
		/// sequence presently playing continues, ignoring that the second command was given.  If the
		/// sequence name is found the current animation is suspended without any state information
		/// and the new animation is started.  If you return to stop the previous sequence you will
		/// start at the beginning of the animation.
		/// </summary>
		/// <param name="sequenceName">The name of the animation sequence to be played.</param>
		/// <returns>True indicates that the given sequenceName was found and a new sequence has
		/// started playing.
		/// </returns>
		public bool playSequence(string sequenceName)
		{
			return playSequence(sequenceName, true);
		}

		/// <summary>
		/// Plays the sequence specified by the name.  If no sequence is found with that given name, the
		/// sequence presently playing continues, ignoring that the second command was given.  If the
		/// sequence name is found the current animation is suspended without any state information
		/// and the new animation is started.  If you return to stop the previous sequence you will
		/// start at the beginning of the animation.  The second paramter allows you to prepare
		/// an animation sequence without actually starting to draw it via the playSequence()
		/// function.
		/// </summary>
		/// <param name="sequenceName">The name of the animation sequence to be played.</param>
		/// <param name="startAnimating">True indicates that the animation should start running,
		/// false indicates that only a preparation of the animation should happen.</param>
		/// <returns>True indicates that the given sequenceName was found and a new sequence has
		/// started playing.
		/// </returns>
		public bool playSequence(string sequenceName, bool startAnimating)
		{
			// A linear scan that compares keys with ordinal string equality; the first matching
			// key wins, and a name that is not stored leaves foundIt null.
			System.Collections.IDictionaryEnumerator thisSeq = allSequences.GetEnumerator();
			ArrayList foundIt = null;
			while (thisSeq.MoveNext())
			{
				if ((string)thisSeq.Key == sequenceName)
				{
					foundIt = (ArrayList)thisSeq.Value;
					break;
				}

			} // while
			if (foundIt != null)
			{
				if (timerRunning)
				{
					freeRunningTimer.Stop();
					timerRunning = false;
				}

				try
				{
					Monitor.Enter(this);
					// One before the first frame with no time left, so the first tick steps onto
					// the first frame (the last when playing backward) at once.
					playingFrame = -1;
					timeToSwitch = -1;
					playingSequence = foundIt;
					// With startAnimating false the sequence is only selected, and a later
					// playSequence() starts the timer.
					if (startAnimating)
					{
						freeRunningTimer.Start();
						timerRunning = true;
					}
				}
				catch (Exception e)
				{
					Console.WriteLine("Animator::playSequence(2 params), exception: {0}",e.Message);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			return (foundIt != null);
		}


		/// <summary>
		/// Background timer.  Changes the value in the drawArea if a switch is necessary.
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="timerArgs"></param>
		protected void onTimerEvent(Object obj, EventArgs timerArgs)
		{
			try
			{
				Monitor.Enter(this);
				if (drawArea != null && playingSequence != null)
				{
					// Worked timing: a frame with ShowTime 35 sets timeToSwitch to 35 on its
					// switching tick, and the subtraction below leaves 25 on that tick, then 15, 5
					// and -5 on the next three. The fifth tick switches again, so the frame stays
					// up for four ticks, about 40 ms.
					if (timeToSwitch <= 0)
					{
						// Forward stepping wraps from the last index to 0, and backward stepping
						// wraps from 0 to Count - 1.
						if (playForward)
						{
							playingFrame += 1;
							if (playingFrame >= playingSequence.Count)
							{
								playingFrame = 0;
							}
						}
						else
						{
							playingFrame -= 1;
							if (playingFrame <0)
							{
								playingFrame = playingSequence.Count - 1;
							}
						}
						try 
						{
							// The Windows Forms timer raises Tick on the thread that owns its
							// window, which is expected to be the PictureBox's UI thread, so Image
							// is set directly.
							Debug.Assert(!drawArea.InvokeRequired, "Should be in the same thread as drawArea");
							Frame frame = (Frame)playingSequence[playingFrame] ;
							// The new frame's time is loaded before the shared subtraction below,
							// so the current tick already counts against it.
							timeToSwitch = frame.ShowTime;
							drawArea.Image = ((Frame)playingSequence[playingFrame]).Image;
						}
						catch (Exception)
						{
						}
					}
					timeToSwitch -= timerPeriod;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Animator::onTimeEvent(), exception: {0}",e.Message);
			}
			finally
			{
				Monitor.Exit(this);
			} // try
		}

	}
}
