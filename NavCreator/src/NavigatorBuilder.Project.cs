/*
 * Manages the project lifecycle and the links between clips and tags on the builder form: it
 * creates, opens, recovers and saves projects, loads clips and tags into the list views, links
 * clips to tags by drag and drop, plays clips through the effects chain, and records or edits
 * clips. A project is edited through working copies. Opening copies name.nbp to ~name.wrk and
 * name.not to ~name.not and refills the work folder from the audio folder, and SaveProject copies
 * them all back, treating _project.Path as the ~name.wrk file. Each clip is keyed by the MD5 hash
 * of its file name and stored in a voices section with the linked tag key as its value. Each tag
 * item counts its linked clips in its second column, up to 2.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NAudio.Wave;
using MIVENOR;

namespace NavCreator {

	public partial class NavigatorBuilder : Form {

		/// <summary>
		/// Writes the form's project fields into the working copy. Nothing is written while no
		/// project is open.
		/// </summary>
		private void SaveProjectInfo() {
			_project?.Write("Name", txtNavigatorName.Text, "Project");
			StringUtils.ToLiteral(txtNotes.Text);
			// Joins the note lines with a literal backslash-n so they fit in one ini value, so
			// lines "a" and "b" are stored as a\nb.
			_project?.Write("Notes", string.Join("\\n", txtNotes.Lines), "Info");
			_project?.Write("Language", cmbLanguage.Text, "Info");
			_project?.Write("Dialect", txtDialect.Text, "Info");
			_project?.Write("AuthorName", txtAuthor.Text, "Info");
			_project?.Write("AuthorNation", cmbAuthorNation.Text, "Info");
			_project?.Write("VersionMajor", txtVersionMajor.Text, "Info");
			_project?.Write("VersionMinor", txtVersionMinor.Text, "Info");
			_project?.Write("AuthorEmail", txtAuthorEmail.Text, "Info");
			_project?.Write("AuthorWebsite", txtAuthorWebsite.Text, "Info");
		}

		private void LoadEffectsChain() {
			if (_project == null)
				return;
			// Empties the chain list before SoundProcessor is bound to the project and refills it.
			lvEffectsChain.Items.Clear();
			SoundProcessor.Init(_project, lvEffectsChain);
			SoundProcessor.LoadEffectsChain();
		}

		/// <summary>
		/// Builds a clip row with these columns: name, tag name (filled later by UpdateLinks) and
		/// tag key, with the file hash as the row's Name.
		/// </summary>
		private ListViewItem AddFileItem(string filePath) {
			string fileName = Path.GetFileNameWithoutExtension(filePath);
			string fileKey = Hashing.MD5Hash(fileName);
			ListViewItem item = new ListViewItem();
			string tagKey = null;
			// The cache gives the section index for GetVoicesSection. A clip missing from the
			// cache makes the indexer throw, so the tag key stays null and is shown as "?".
			try {
				tagKey = _project.Read(fileKey, GetVoicesSection(_projectCache[fileKey]));
			} catch {
			}
			item.ImageKey = "wav";
			item.SubItems.Add("?");
			item.SubItems.Add(tagKey ?? "?");
			item.Name = fileKey;
			item.Text = fileName;
			return item;
		}

		/// <summary>
		/// The order of these steps matters. The cache must exist before AddFileItem reads it, tags
		/// must be loaded before UpdateLinks looks them up by key, and stored marks are applied
		/// last so they replace the count icons.
		/// </summary>
		private void LoadFilesAndTags() {
			if (_project == null)
				return;
			if (_tagList == null)
				return;
			MIVENOR.Configuration.Configuration projectConfig = new MIVENOR.Configuration.Configuration(_project.Path, false);
			MIVENOR.Configuration.Configuration tagListConfig = new MIVENOR.Configuration.Configuration(_tagList.Path, false);
			_projectCache = LoadCache(projectConfig);
			LoadFiles();
			LoadTagList(tagListConfig);
			UpdateLinks();
			LoadColors(projectConfig);
			UpdateStatusInfo();
		}

		/// <summary>
		/// Maps each clip hash to 0 if it is listed in Voices and to 1 if it is listed in
		/// VoicesFast. A hash listed in both ends as 1 because VoicesFast is read second. Missing
		/// sections are added empty first, so the loops never index an absent section.
		/// </summary>
		private Dictionary<string, int> LoadCache(MIVENOR.Configuration.Configuration project) {
			Dictionary<string, int> cache = new Dictionary<string, int>();
			if (!project.Keys.ContainsKey("Voices"))
				project.AddKey("Voices");
			foreach (KeyValuePair<string, string> voice in project.Keys["Voices"]) {
				try {
					cache[voice.Key] = 0;
				} catch {
					MessageBox.Show("Missing key in Voices: " + voice.Key);
				}
			}
			if (!project.Keys.ContainsKey("VoicesFast"))
				project.AddKey("VoicesFast");
			foreach (KeyValuePair<string, string> voice in project.Keys["VoicesFast"]) {
				try {
					cache[voice.Key] = 1;
				} catch {
					MessageBox.Show("Missing key in VoicesFast: " + voice.Key);
				}
			}
			return cache;
		}

		/// <summary>
		/// Puts back the icons saved by SetTagImageKey. If there is no ImageKeys section, the
		/// exception is swallowed and the count icons stay.
		/// </summary>
		private void LoadColors(MIVENOR.Configuration.Configuration project) {
			try {
				foreach (KeyValuePair<string, string> imageKey in project.Keys["ImageKeys"]) {
					if (lvTags.Items[imageKey.Key] != null)
						lvTags.Items[imageKey.Key].ImageKey = imageKey.Value;
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Rebuilds the clip list from the *.wav files in the work folder, adding them in one batch
		/// between BeginUpdate and EndUpdate.
		/// </summary>
		private void LoadFiles() {
			Cursor.Current = Cursors.WaitCursor;
			try {
				lvFiles.BeginUpdate();
				List<ListViewItem> items = new List<ListViewItem>();
				lvFiles.Items.Clear();
				foreach (string file in Directory.GetFiles(WorkPath, "*.wav")) {
					items.Add(AddFileItem(file));
				}
				lvFiles.Items.AddRange(items.ToArray());
			} catch (Exception ex) {
				MessageBox.Show(this, ex.Message);
			} finally {
				Cursor.Current = Cursors.Default;
				lvFiles.EndUpdate();
			}
		}

		/// <summary>
		/// Copies each linked tag's name into its clip row and raises that tag's reference count
		/// once per clip pointing at it. Clips showing "?" match no tag and are skipped.
		/// </summary>
		private void UpdateLinks() {
			foreach (ListViewItem fileItem in lvFiles.Items) {
				string tagKey = fileItem.SubItems[2].Text;
				if (lvTags.Items[tagKey] != null) {
					string tagName = lvTags.Items[tagKey].Text;
					fileItem.SubItems[1].Text = tagName;
					if (!string.IsNullOrEmpty(tagKey)) {
						ListViewItem tagItem = lvTags.Items[tagKey];
						if (tagItem != null)
							IncrementRefCount(tagItem.Name);
					}
				}
			}
		}

		/// <summary>
		/// Accepts only file drops on the form; NavigatorBuilder_DragDrop then opens a dropped
		/// .nbp.
		/// </summary>
		private void NavigatorBuilder_DragEnter_1(object sender, DragEventArgs e) {
			if (e.Data.GetDataPresent(DataFormats.FileDrop, false)) {
				e.Effect = DragDropEffects.All;
				return;
			}
			e.Effect = DragDropEffects.None;
		}

		private void NewProject() {
			NewProjectForm form = new NewProjectForm(_project);
			if (form.ShowDialog() != DialogResult.OK)
				return;
			CreateProject(form.NavigatorName, form.ProjectPath, form.TagList);
		}

		/// <summary>
		/// Turns on or off the commands that need an open project.
		/// </summary>
		private void EnableProjectControls(bool enable) {
			tsmBuildNavigator.Enabled = enable;
			tsmExportTagList.Enabled = enable;
			tsmReloadFolder.Enabled = enable;
			tsbBuildNavigator.Enabled = enable;
			tsbButtonNewAudio.Enabled = enable;
			tsbAddTag.Enabled = enable;
			tsbReloadFolder.Enabled = enable;
			tsbSaveAs.Enabled = enable;
			tsbTest.Enabled = enable;
			tsmUpgradeNotation.Enabled = enable;
			tsmImportTags.Enabled = enable;
			tsmGroups.Enabled = enable;
			tsmRevert.Enabled = enable;
			tsmRemoveUnusedAudio.Enabled = enable;
			tsmReHash.Enabled = enable;
			tsmGroups.Enabled = enable;
			tsmFindReplace.Enabled = enable;
			tsmRemoveIncongruentTags.Enabled = enable;
		}

		/// <summary>
		/// Lays out a new project folder as name.nbp, name.not, audio and work. File.Copy does not
		/// overwrite here, so an existing project file throws and the error goes to the message
		/// box.
		/// </summary>
		private void CreateProject(string navName, string projectPath, string initialTagList) {
			lvFiles.Items.Clear();
			string projectFile = projectPath + "\\" + navName + ".nbp";
			string tagListFile = projectPath + "\\" + navName + ".not";
			try {
				File.Copy(string.Format("{0}\\{1}\\Defaults.ini", Environment.GetFolderPath(Environment.SpecialFolder.Personal), Program.Name), projectFile);
				Directory.CreateDirectory(projectPath + "\\audio");
				Directory.CreateDirectory(projectPath + "\\work");
				File.Copy(initialTagList, tagListFile);
				// The GUID and name are written to the .nbp before the working copy is made from
				// it, so the working copy contains them.
				MIVENOR.IniFile ini = new MIVENOR.IniFile(projectFile);
				string guid = Guid.NewGuid().ToString();
				ini.Write("GUID", guid, "Project");
				ini.Write("Name", navName, "Project");
				LoadProject(CreateWorkingCopy(projectFile, true));
				_projectFileName = projectFile;
			} catch (Exception ex) {
				MessageBox.Show(this, ex.Message);
			}
		}

		/// <summary>
		/// Link drags come from lvFiles_ItemDrag_1 and Move drags from lvTags_ItemDrag. Any other
		/// effect is left as it was.
		/// </summary>
		private void lvTags_DragEnter(object sender, DragEventArgs e) {
			if (e.AllowedEffect == DragDropEffects.Link) {
				e.Effect = DragDropEffects.Link;
				lvTags.Focus();
				return;
			}
			if (e.AllowedEffect != DragDropEffects.Move)
				return;
			e.Effect = DragDropEffects.Move;
		}

		/// <summary>
		/// A Link drop links the selected clip to the tag under the cursor, and a Move drop moves
		/// the dragged tag into another group of the tag list.
		/// </summary>
		private void lvTags_DragDrop(object sender, DragEventArgs e) {
			Point point = lvTags.PointToClient(new Point(e.X, e.Y));
			ListViewItem targetItem = lvTags.GetItemAt(point.X, point.Y);
			if (e.Effect == DragDropEffects.Link) {
				if (targetItem == null)
					return;
				// The tag's clip count picks the speed: a tag with no clip gets a normal clip (0),
				// a tag with one clip gets a fast clip (1), and a tag with two clips refuses the
				// link.
				int refCount = Convert.ToInt32(targetItem.SubItems[1].Text);
				int speed = refCount > 0 ? 1 : 0;
				if (refCount >= 2)
					return;
				CreateFileTagLink(lvFiles.SelectedItems[0], targetItem.Name, null, speed);
				return;
			}
			if (e.Effect != DragDropEffects.Move)
				return;
			// A drop on empty space takes the group under the point.
			ListViewGroup targetGroup = targetItem != null ? targetItem.Group : GetGroupFromPoint(point);
			if (targetGroup != null) {
				if (targetGroup.Name.Equals("Start/Stop", StringComparison.InvariantCultureIgnoreCase)) {
					MessageBox.Show(this, Strings.GroupIsReserved, Strings.Warning);
					return;
				}
				// Tag keys are MD5 hashes of the tag text, so the entry moves from the old group's
				// section to the new one under the same key.
				string tagKey = Hashing.MD5Hash(_lviDraggedItem.Text);
				_tagList.DeleteKey(tagKey, _lviDraggedItem.Group.Name);
				_tagList.Write(tagKey, _lviDraggedItem.Text, targetGroup.Name);
				ListViewGroup oldGroup = _lviDraggedItem.Group;
				lvTags.ShowGroups = false;
				lvTags.Items.Remove(_lviDraggedItem);
				// A group emptied by the move loses its section in the tag list too.
				if (oldGroup.Items.Count == 0 && oldGroup != targetGroup)
					_tagList.DeleteSection(oldGroup.Name);
				lvTags.Refresh();
				lvTags.ShowGroups = true;
				_lviDraggedItem.Group = targetGroup;
				lvTags.Items.Add(_lviDraggedItem);
				lvTags.Sort();
				_lviDraggedItem = null;
				lvTags.ShowGroups = true;
			}
		}

		/// <summary>
		/// Rebuilds the group's order with lvi placed at indexInGroup, which must lie from 0 to
		/// Count. For example, group [A,B,C] with index 1 becomes [A,lvi,B,C]. Every item is
		/// detached and added back in that order.
		/// </summary>
		public void MoveToGroup(ListViewItem lvi, ListViewGroup group, int indexInGroup) {
			group.ListView.BeginUpdate();
			ListViewItem[] items = new ListViewItem[group.Items.Count + 1];
			group.Items.CopyTo(items, 0);
			Array.Copy(items, indexInGroup, items, indexInGroup + 1, group.Items.Count - indexInGroup);
			items[indexInGroup] = lvi;
			for (int i = 0; i < items.Length; i++)
				items[i].Group = null;
			for (int i = 0; i < items.Length; i++)
				group.Items.Add(items[i]);
			group.ListView.EndUpdate();
		}

		/// <summary>
		/// Finds the clip whose value in the section equals the tag key; if several match, the last
		/// one wins. The row is then looked up by its hash Name.
		/// </summary>
		internal ListViewItem GetFileItem(string tagKey, string section) {
			Dictionary<string, string> voices = _project.GetKeyValuesPair(section);
			string fileKey = null;
			foreach (KeyValuePair<string, string> voice in voices) {
				if (voice.Value.Equals(tagKey))
					fileKey = voice.Key;
			}
			if (fileKey == null)
				return null;
			return lvFiles.Items[fileKey];
		}

		/// <summary>
		/// Moves the clip's link to newTagKey at the given speed. Nothing happens if the key is
		/// empty, the tag is not in the list, or the clip already has that tag.
		/// </summary>
		private void CreateFileTagLink(ListViewItem fileItem, string newTagKey, string newTagName = null, int speed = 0) {
			if (string.IsNullOrEmpty(newTagKey))
				return;
			string fileName = fileItem.Text;
			string fileKey = fileItem.Name;
			string oldTagKey = fileItem.SubItems[2].Text;
			ListViewItem newTagItem = lvTags.Items[newTagKey];
			ListViewItem oldTagItem = lvTags.Items[oldTagKey];
			if (fileItem != null && newTagItem != null && !newTagKey.Equals(oldTagKey)) {
				string tagName = newTagName ?? newTagItem.Text;
				// A missing old tag (for example "?") counts as 0 clips, and a clip missing from
				// the cache counts as normal speed.
				int oldRefCount = oldTagItem != null ? Convert.ToInt32(oldTagItem.SubItems[1].Text) : 0;
				int oldSpeed = 0;
				try {
					oldSpeed = _projectCache[fileKey];
				} catch {
				}
				// A normal-speed clip whose tag also has a second clip keeps its link.
				if (oldRefCount > 1 && oldSpeed == 0)
					return;
				string newSection = GetVoicesSection(speed);
				string oldSection = GetVoicesSection(oldSpeed);
				// Frees the old tag's clip in the old section first, which lowers that tag's count
				// and clears the row's columns before they are filled again.
				if (oldSection != null) {
					ListViewItem linkedItem = GetFileItem(oldTagKey, oldSection);
					if (linkedItem != null)
						UntagItem(linkedItem, oldSection, false);
				}
				fileItem.SubItems[1].Text = tagName;
				fileItem.SubItems[2].Text = newTagKey;
				// When the caller passes a tag name, the count is not raised.
				if (newTagName == null)
					IncrementRefCount(newTagKey);
				lvTags.Refresh();
				// The link is stored as fileKey=tagKey in the section for the speed, and the cache
				// is updated to match.
				_project.Write(fileKey, newTagKey, newSection);
				try {
					_projectCache[fileKey] = speed;
				} catch {
				}
				if (!oldTagKey.Equals(newTagKey))
					FileTagChanged?.Invoke(this, new FileTagChangedEventArgs(fileName, oldTagKey, newTagKey));
			}
		}

		/// <summary>
		/// Counts stop at 2, so a third increment leaves 2 and the tag2ok icon.
		/// </summary>
		private void IncrementRefCount(string tagKey) {
			ListViewItem tagItem = lvTags.Items[tagKey];
			if (tagItem == null)
				return;
			int refCount = Convert.ToInt32(tagItem.SubItems[1].Text);
			int newCount = refCount == 2 ? 2 : refCount + 1;
			tagItem.SubItems[1].Text = newCount.ToString();
			tagItem.ImageKey = newCount == 1 ? "tagok" : "tag2ok";
		}

		/// <summary>
		/// Counts never go below 0. The icon follows the new count: 0 gives tag, 1 gives tagok, and
		/// more gives tag2ok.
		/// </summary>
		private void DecrementRefCount(string tagKey) {
			ListViewItem tagItem = lvTags.Items[tagKey];
			if (tagItem == null)
				return;
			int refCount = Convert.ToInt32(tagItem.SubItems[1].Text);
			int newCount = refCount == 0 ? 0 : refCount - 1;
			tagItem.SubItems[1].Text = newCount.ToString();
			string imageKey;
			switch (newCount) {
				case 0:
					imageKey = "tag";
					break;
				case 1:
					imageKey = "tagok";
					break;
				default:
					imageKey = "tag2ok";
					break;
			}
			tagItem.ImageKey = imageKey;
		}

		/// <summary>
		/// Clears a stored mark. The icon goes back to the one its count implies and the ImageKeys
		/// entry is deleted, so LoadColors will not bring the mark back.
		/// </summary>
		private void RemoveMark(ListViewItem tagItem) {
			if (tagItem == null)
				return;
			int refCount = Convert.ToInt32(tagItem.SubItems[1].Text);
			string imageKey;
			switch (refCount) {
				case 0:
					imageKey = "tag";
					break;
				case 1:
					imageKey = "tagok";
					break;
				default:
					imageKey = "tag2ok";
					break;
			}
			tagItem.ImageKey = imageKey;
			_project.DeleteKey(tagItem.Name, "ImageKeys");
		}

		/// <summary>
		/// The tagnotok icon is also saved in ImageKeys so it lasts across reloads.
		/// </summary>
		private void MarkTagAsNotOk(string tagKey) {
			ListViewItem tagItem = lvTags.Items[tagKey];
			if (tagItem == null)
				return;
			SetTagImageKey(tagItem, "tagnotok");
		}

		private void lvFiles_ItemDrag_1(object sender, ItemDragEventArgs e) {
			lvFiles.DoDragDrop(lvFiles.SelectedItems, DragDropEffects.Link);
		}

		private void apriToolStripMenuItem_Click(object sender, EventArgs e) {
			OpenProject();
		}

		private void creaNuovoToolStripMenuItem_Click(object sender, EventArgs e) {
			NewProject();
		}

		private void rilevaNuoviFileToolStripMenuItem_Click(object sender, EventArgs e) {
			LoadFilesAndTags();
		}

		private void ascoltaToolStripMenuItem_Click(object sender, EventArgs e) {
			lvFiles_DoubleClick(sender, e);
		}

		private void tsbNew_Click(object sender, EventArgs e) {
			NewProject();
		}

		private void tsbRescan_Click(object sender, EventArgs e) {
			LoadFilesAndTags();
		}

		private void tsbSaveAs_Click(object sender, EventArgs e) {
			SaveProject();
		}

		/// <summary>
		/// Turns the working copy's path back into the project file. For example, C:\Nav\~Rome.wrk
		/// gives C:\Nav\Rome.nbp, because Substring(1) removes the leading "~".
		/// </summary>
		private string ProjectPath {
			get {
				if (_project == null)
					return null;
				string directory = Path.GetDirectoryName(_project.Path);
				string name = Path.GetFileNameWithoutExtension(_project.Path);
				return directory + "\\" + name.Substring(1, name.Length - 1) + ".nbp";
			}
		}

		private void UpdateSavedDatetime() {
			if (_project == null || !File.Exists(ProjectPath))
				return;
			WriteDateTimeSaved(ProjectPath);
		}

		/// <summary>
		/// Removes from the working tag list's Notation section every key that is not in _notation.
		/// </summary>
		private void ClearNotation() {
			foreach (string notationKey in _tagList.GetKeyValuesPair("Notation").Keys) {
				if (!_notation.Any(kv => kv.Key.Equals(notationKey)))
					_tagList.DeleteKey(notationKey, "Notation");
			}
		}

		/// <summary>
		/// Saving runs in this order: form data is written into the working copies, the audio
		/// folder is replaced by the work folder, and ~name.wrk and ~name.not are copied over
		/// name.nbp and name.not.
		/// </summary>
		private void SaveProject() {
			try {
				SaveProjectInfo();
				SaveSettings();
				ClearNotation();
				string projectDir = Path.GetDirectoryName(_project.Path);
				string audioPath = projectDir + "\\audio\\";
				// The audio folder is emptied first, so clips deleted from the work folder do not
				// remain.
				foreach (string file in Directory.GetFiles(audioPath)) {
					File.Delete(file);
				}
				foreach (string file in Directory.GetFiles(WorkPath)) {
					File.Copy(file, audioPath + Path.GetFileName(file));
				}
				string workName = Path.GetFileNameWithoutExtension(_project.Path);
				string name = workName.Substring(1, workName.Length - 1);
				string projectFile = projectDir + "\\" + name + ".nbp";
				// The copy on the next line replaces this file with the working copy, so the saved
				// project carries the working copy's stamp and CheckIfCrashed then finds the two
				// stamps equal.
				WriteDateTimeSaved(projectFile);
				File.Copy(_project.Path, projectFile, true);
				File.Copy(projectDir + "\\~" + name + ".not", projectDir + "\\" + name + ".not", true);
				_dateTimeSaved = DateTime.Now;
				_newAudioRecorded = false;
				MessageBox.Show(this, Strings.ProjectSaved);
			} catch (Exception ex) {
				MessageBox.Show(this, ex.Message);
			}
		}

		private void WriteDateTimeSaved(string file) {
			new MIVENOR.IniFile(file).Write("DateTimeSaved", DateTime.Now.ToFileTimeUtc().ToString(), "Info");
		}

		/// <summary>
		/// Asks for a .nbp, starting in My Navigators under the program's folder in Documents.
		/// </summary>
		private void OpenProject() {
			try {
				openFileDialog1.AddExtension = true;
				openFileDialog1.DefaultExt = "nbp";
				openFileDialog1.FileName = "";
				openFileDialog1.Filter = "Nav Builder Projects (*.nbp)|*.nbp|All files (*.*)|*.*";
				openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + Program.Name + "\\My Navigators";
				if (openFileDialog1.ShowDialog() != DialogResult.OK)
					return;
				OpenProjectByName(openFileDialog1.FileName, true);
			} catch (Exception ex) {
				MessageBox.Show(this, ex.Message);
			}
		}

		/// <summary>
		/// Recovery inside CreateWorkingCopy must run before the work folder is wiped here, because
		/// it restores the audio folder from that work folder. The work folder is then rebuilt from
		/// the audio folder.
		/// </summary>
		private void OpenProjectByName(string fileName, bool lastSaveCheck = true) {
			try {
				string projectDir = Path.GetDirectoryName(fileName);
				string workPath = projectDir + "\\work\\";
				string audioPath = projectDir + "\\audio";
				string workingCopy;
				try {
					workingCopy = CreateWorkingCopy(fileName, lastSaveCheck);
				} catch (Exception ex) {
					MessageBox.Show(this, ex.Message);
					return;
				}
				if (!Directory.Exists(workPath)) {
					Directory.CreateDirectory(workPath);
				} else {
					Directory.Delete(workPath, true);
					Directory.CreateDirectory(workPath);
				}
				if (!Directory.Exists(audioPath))
					Directory.CreateDirectory(audioPath);
				CreateAudioWorkingCopy(audioPath, workPath);
				LoadProject(workingCopy);
				_projectFileName = fileName;
			} catch (Exception ex) {
				MessageBox.Show(this, ex.Message);
			}
		}

		private void CreateAudioWorkingCopy(string sourcePath, string destPath) {
			foreach (string file in Directory.GetFiles(sourcePath)) {
				File.Copy(file, destPath + "\\" + Path.GetFileName(file), true);
			}
		}

		/// <summary>
		/// Prepares ~name.wrk and ~name.not beside the project and returns the path of ~name.wrk.
		/// If the working copy was stamped later than the project and the user accepts, the unsaved
		/// copies are first restored over the project.
		/// </summary>
		private string CreateWorkingCopy(string nbpFile, bool lastSaveCheck = true) {
			string projectDir = Path.GetDirectoryName(nbpFile);
			string name = Path.GetFileNameWithoutExtension(nbpFile);
			string wrkFile = projectDir + "\\~" + name + ".wrk";
			string workTagList = projectDir + "\\~" + name + ".not";
			string tagList = projectDir + "\\" + name + ".not";
			string workPath = projectDir + "\\work";
			string audioPath = projectDir + "\\audio";
			bool crashed = CheckIfCrashed(wrkFile, nbpFile);
			if (lastSaveCheck && crashed && MessageBox.Show(this, Strings.WantToRecoverNonSavedFile, Strings.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
				File.Copy(wrkFile, nbpFile, true);
				File.Copy(workTagList, tagList, true);
				File.SetAttributes(nbpFile, FileAttributes.Normal);
				File.SetAttributes(tagList, FileAttributes.Normal);
				// Restores the audio only if the work folder holds at least as many wav files as
				// the audio folder. Otherwise it throws, and the caller shows the error and stops
				// the open.
				if (Directory.Exists(workPath)) {
					if (Directory.GetFiles(workPath, "*.wav").Length < Directory.GetFiles(audioPath, "*.wav").Length)
						throw new Exception("Cannot create the work copy");
					Directory.Delete(audioPath, true);
					Directory.CreateDirectory(audioPath);
					CreateAudioWorkingCopy(workPath, audioPath);
				}
			}
			// Attributes are reset to Normal before overwriting, because File.Copy cannot
			// overwrite a read-only file.
			if (File.Exists(wrkFile))
				File.SetAttributes(wrkFile, FileAttributes.Normal);
			File.Copy(nbpFile, wrkFile, true);
			// Stamps the new working copy. If the program ends without a normal close, this stamp
			// stays newer than the project's and recovery is offered at the next open.
			WriteDateTimeSaved(wrkFile);
			if (File.Exists(workTagList))
				File.SetAttributes(workTagList, FileAttributes.Normal);
			File.Copy(tagList, workTagList, true);
			return wrkFile;
		}

		/// <summary>
		/// Compares the DateTimeSaved stamps stored as UTC file times. A missing file, a missing
		/// value or a bad number means no crash.
		/// </summary>
		private bool CheckIfCrashed(string wrkFile, string nbpFile) {
			try {
				DateTime workSaved = DateTime.FromFileTimeUtc(Convert.ToInt64(new MIVENOR.IniFile(wrkFile).Read("DateTimeSaved", "Info")));
				DateTime projectSaved = DateTime.FromFileTimeUtc(Convert.ToInt64(new MIVENOR.IniFile(nbpFile).Read("DateTimeSaved", "Info")));
				return workSaved > projectSaved;
			} catch (Exception) {
				return false;
			}
		}

		private void tsbOpen_Click(object sender, EventArgs e) {
			OpenProject();
		}

		private void lvFiles_DoubleClick(object sender, EventArgs e) {
			if (lvFiles.SelectedItems.Count <= 0)
				return;
			Play(lvFiles.SelectedItems[0].Index, PlayMode.SINGLE);
		}

		/// <summary>
		/// A single play request made during a sequence, a selection or a single clip playback stops
		/// that playback instead of starting a clip. A sequence also ends when the index passes the
		/// last item.
		/// </summary>
		private void Play(int itemIndex, PlayMode mode = PlayMode.SINGLE) {
			// For example, a second double-click while a single clip plays stops it, and a
			// sequence stops once the index reaches the item count.
			if (mode == PlayMode.STOP
				|| (mode == PlayMode.SINGLE && _playMode == PlayMode.SEQUENCE)
				|| (mode == PlayMode.SINGLE && _playMode == PlayMode.SELECTED)
				|| (mode == PlayMode.SINGLE && _playMode == PlayMode.SINGLE && _currentlyPlayingFileIndex != -1)
				|| (mode == PlayMode.SEQUENCE && itemIndex >= lvFiles.Items.Count)
				|| (mode == PlayMode.SELECTED && itemIndex >= lvFiles.SelectedItems.Count)) {
				StopPlaySequence();
				return;
			}
			try {
				// In SELECTED mode the index counts within the selection, and in other modes it
				// counts within the whole list. The stored index follows the same rule, so
				// PlaybackStopped can step forward.
				ListViewItem item = mode == PlayMode.SELECTED ? lvFiles.SelectedItems[itemIndex] : lvFiles.Items[itemIndex];
				item.Selected = true;
				_playMode = mode;
				string fileName = item.SubItems[0].Text;
				_currentlyPlayingFileIndex = mode == PlayMode.SELECTED ? itemIndex : item.Index;
				using (FileStream input = File.Open(WorkPath + fileName + ".wav", FileMode.Open)) {
					// The clip goes through the effects chain into memory. The writer, reader and
					// stream are kept until PlaybackStopped disposes them, and the previous reader
					// is disposed before it is replaced.
					_outStream = new MemoryStream();
					_outWriter = SoundProcessor.Process(input, _outStream);
					if (_outReader != null)
						_outReader.Dispose();
					_outReader = new WaveFileReader(_outStream);
					_audioOut.Init(_outReader);
					_audioOut.Play();
				}
			} catch (Exception ex) {
				MessageBox.Show(this, ex.Message);
				StopPlaySequence();
			}
		}

		/// <summary>
		/// Releases the finished clip's streams, then starts the next item in a sequence or
		/// selection. In any other mode, such as after StopPlaySequence sets STOP, it marks that
		/// nothing is playing.
		/// </summary>
		private void AudioOutput_PlaybackStopped(object sender, StoppedEventArgs e) {
			if (_outWriter != null) {
				_outWriter.Dispose();
				_outWriter = null;
			}
			if (_outReader != null) {
				_outReader.Dispose();
				_outReader = null;
			}
			if (_outStream != null) {
				_outStream.Dispose();
				_outStream = null;
			}
			if (_playMode == PlayMode.SEQUENCE) {
				Play(_currentlyPlayingFileIndex + 1, PlayMode.SEQUENCE);
				return;
			}
			if (_playMode == PlayMode.SELECTED) {
				Play(_currentlyPlayingFileIndex + 1, PlayMode.SELECTED);
				return;
			}
			_currentlyPlayingFileIndex = -1;
		}

		private void costruisciNavigatoreToolStripMenuItem_Click(object sender, EventArgs e) {
			// The menu builds only when the project's [Project] Name is not empty.
			if (!string.IsNullOrEmpty(_project.Read("Name", "Project"))) {
				BuildNavigator();
				return;
			}
			MessageBox.Show(this, Strings.NoProjectName);
		}

		private void tsbBuildNavigator_Click(object sender, EventArgs e) {
			BuildNavigator();
		}

		/// <summary>
		/// Writes the settings and project info into the working copy before the modal export
		/// dialog reads it.
		/// </summary>
		private void BuildNavigator() {
			SaveSettings();
			SaveProjectInfo();
			new ExportForm(_config, _systems, _project, _tagList.Path).ShowDialog();
		}

		private void lvFiles_MouseClick(object sender, MouseEventArgs e) {
			lvFiles.MultiSelect = false;
			if (e.Button != MouseButtons.Right)
				return;
			contextVoiceItem.Show(lvFiles, e.Location);
		}

		private void tsbButtonNewAudio_Click(object sender, EventArgs e) {
			EditAudio(null, null, null, 0);
		}

		/// <summary>
		/// fileName is null for a new clip and names an existing clip when that clip is recorded
		/// again. For a fast recording, the recorder also gets the tag's normal clip name.
		/// </summary>
		private void EditAudio(string fileName = null, string tagKey = null, string tagName = null, int speed = 0) {
			if (_project != null) {
				VoiceRecorder recorder = new VoiceRecorder();
				recorder.DeviceNumber = tsbAudioSource.SelectedIndex;
				recorder.VoiceName = string.IsNullOrEmpty(fileName) ? null : fileName;
				recorder.NormalFileName = speed == 1 ? GetAudioFileName(tagKey, 0) : fileName;
				recorder.TagName = tagName;
				recorder.Config = _config;
				recorder.Project = _project;
				recorder.AudioPath = WorkPath;
				recorder.Speed = speed;
				if (recorder.ShowDialog() != DialogResult.OK)
					return;
				ListViewItem item = null;
				// Only a new clip gets a row and, if a tag was given, a link. A clip recorded
				// again keeps its row and its link.
				if (fileName == null) {
					item = AddFileItem(recorder.FileName);
					lvFiles.Items.Add(item);
					item.Selected = true;
				}
				string recordedName = Path.GetFileNameWithoutExtension(recorder.FileName);
				FileAudioChanged?.Invoke(this, new FileChangedEventArgs(recordedName, false));
				if (tagKey != null && item != null)
					CreateFileTagLink(item, tagKey, null, speed);
				_newAudioRecorded = true;
				UpdateStatusInfo();
				if (bool.Parse(_config.Read("OpenExternalAudioEditorOnSave", "Options") ?? "False")) {
					EditWithExternalEditor(_config, recorder.FileName);
					return;
				}
			} else {
				MessageBox.Show(this, Strings.NoCurrentProject);
			}
		}

		/// <summary>
		/// Searches by the row Name, which is the clip hash, and selects the first match.
		/// </summary>
		private ListViewItem FindFileItem(string fileName) {
			ListViewItem[] found = lvFiles.Items.Find(fileName, false);
			if (found.Length <= 0)
				return null;
			found[0].Selected = true;
			return found[0];
		}

		private void recordNewToolStripMenuItem_Click(object sender, EventArgs e) {
			EditAudio(lvFiles.SelectedItems[0].SubItems[0].Text, null, null, 0);
		}

		private void deleteFileToolStripMenuItem_Click(object sender, EventArgs e) {
			DeleteSelectedFile();
		}

		/// <summary>
		/// Deletes the selected clip everywhere: from both voices sections, from the work folder
		/// and from the list. UntagItem with no section also lowers the tag's count.
		/// </summary>
		private void DeleteSelectedFile() {
			if (lvFiles.SelectedItems.Count <= 0 || MessageBox.Show(this, Strings.SureConfirm, Strings.DeleteFile, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
				return;
			ListViewItem item = lvFiles.SelectedItems[0];
			string fileName = item.Text;
			string fileKey = item.Name;
			_project.DeleteKey(fileKey, "Voices");
			_project.DeleteKey(fileKey, "VoicesFast");
			File.Delete(WorkPath + fileName + ".wav");
			UntagItem(item, true);
			item.Remove();
			UpdateStatusInfo();
			lvFiles.Focus();
		}

		private void lvEffects_ItemDrag(object sender, ItemDragEventArgs e) {
			lvEffects.DoDragDrop(lvEffects.SelectedItems, DragDropEffects.Copy);
		}

		/// <summary>
		/// The cloned effect is added at the end and then swapped with the row above it, so it ends
		/// second to last. The swap also saves the chain. Any error, including an empty chain,
		/// shows NotAvailableYet.
		/// </summary>
		private void lvEffects_DoubleClick(object sender, EventArgs e) {
			try {
				if (_project != null) {
					ListViewItem effect = lvEffects.SelectedItems[0];
					ListViewItem chainItem = effect.Clone() as ListViewItem;
					SoundProcessor.AttachEffectPlugin(chainItem, effect.Tag.ToString());
					lvEffectsChain.Items.Add(chainItem);
					SwapListView(lvEffectsChain, chainItem, lvEffectsChain.Items[chainItem.Index - 1]);
				} else {
					MessageBox.Show(this, Strings.NoCurrentProject);
				}
			} catch (Exception) {
				MessageBox.Show(this, Strings.NotAvailableYet);
			}
		}

		/// <summary>
		/// The chain is saved only when the drop lands on a row.
		/// </summary>
		private void lvEffectsChain_DragDrop(object sender, DragEventArgs e) {
			if (sender != lvEffectsChain)
				return;
			Point point = lvEffectsChain.PointToClient(new Point(e.X, e.Y));
			if (lvEffectsChain.GetItemAt(point.X, point.Y) != null)
				SoundProcessor.SaveEffectsChain();
		}

		public static string GetVoicesSection(int speed) {
			return _voicesSections[speed];
		}

		/// <summary>
		/// The name (without extension) of the clip linked to the tag in the speed's voices
		/// section, or null when the tag has none.
		/// </summary>
		private string GetAudioFileName(string tagKey, int speed) {
			return GetFileItem(tagKey, GetVoicesSection(speed))?.Text;
		}

		private void UntagItem(ListViewItem fileItem, bool raiseEvent) {
			UntagItem(fileItem, null, raiseEvent);
		}

		/// <summary>
		/// Drops the clip's link from the section, or from every voices section when section is
		/// null, and puts "?" back in the clip's tag columns.
		/// </summary>
		private void UntagItem(ListViewItem fileItem, string section, bool raiseEvent) {
			string tagKey = fileItem.SubItems[2].Text;
			foreach (string voicesSection in section != null ? new[] { section } : _voicesSections)
				_project.DeleteKey(fileItem.Name, voicesSection);
			DecrementRefCount(tagKey);
			fileItem.SubItems[1].Text = "?";
			fileItem.SubItems[2].Text = "?";
			if (raiseEvent)
				FileTagChanged?.Invoke(this, new FileTagChangedEventArgs(fileItem.Text, tagKey, null));
		}

		private void SetTagImageKey(ListViewItem tagItem, string key) {
			tagItem.ImageKey = key;
			_project.Write(tagItem.Name, key, "ImageKeys");
		}

		private void StopPlaySequence() {
			_playMode = PlayMode.STOP;
			_audioOut.Stop();
		}

		private void UpdateStatusInfo() {
			int tagsWithAudio = lvTags.Items.Cast<ListViewItem>().Count(tag => tag.SubItems[1].Text != "0");
			statusInfo.Text = string.Format("WAV: {0}   Tag: {1}   Tag OK: {2}", lvFiles.Items.Count, lvTags.Items.Count, tagsWithAudio);
		}

		/// <summary>
		/// Runs the audio editor named in Config.ini ([Options] AudioEditor) on the file and waits
		/// for it to close, because the callers reload the file at once.
		/// </summary>
		public static void EditWithExternalEditor(IniFile config, string file) {
			string editor = config.Read("AudioEditor", "Options");
			if (string.IsNullOrEmpty(editor)) {
				MessageBox.Show(Strings.NoAudioEditor);
				return;
			}
			try {
				using (Process process = Process.Start(editor, "\"" + file + "\""))
					process.WaitForExit();
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Swaps the places of the two items, then saves the effects chain as a drag does.
		/// </summary>
		private void SwapListView(ListView listView, ListViewItem first, ListViewItem second) {
			// Both items are removed, then put back lowest index first, so each index is still
			// valid when it is used. For example, a and b at 1 and 3 in [x,a,y,b] give [x,b,y,a].
			int firstIndex = first.Index;
			int secondIndex = second.Index;
			listView.Items.Remove(first);
			listView.Items.Remove(second);
			if (firstIndex < secondIndex) {
				listView.Items.Insert(firstIndex, second);
				listView.Items.Insert(secondIndex, first);
			} else {
				listView.Items.Insert(secondIndex, first);
				listView.Items.Insert(firstIndex, second);
			}
			SoundProcessor.SaveEffectsChain();
		}

		private void CheckLanguageMenu(string language) {
			tsmLanguageEnglish.Checked = language == "en";
			// No language setting counts as Italian.
			tsmLanguageItalian.Checked = string.IsNullOrEmpty(language) || language == "it";
		}

		private void SetSyntaxOption(Button precede, Button follow, bool follows) {
			precede.BackColor = follows ? SystemColors.Control : SystemColors.Highlight;
			follow.BackColor = follows ? SystemColors.Highlight : SystemColors.Control;
		}

		private void lvTags_ItemDrag(object sender, ItemDragEventArgs e) {
			// Remembers the dragged tag for lvTags_DragDrop, which clears it after a move.
			_lviDraggedItem = (ListViewItem)e.Item;
			lvTags.DoDragDrop(e.Item, DragDropEffects.Move);
		}

		private void tsbTest_Click(object sender, EventArgs e) {
			// One tester window is created and reused.
			if (_tester == null)
				_tester = new TesterWindow(this);
			_tester.Show();
			_tester.Activate();
		}

		private void tsmOpenPlugin_Click(object sender, EventArgs e) {
			if (lvEffectsChain.SelectedItems.Count > 0)
				(lvEffectsChain.SelectedItems[0].Tag as EffectPlugin)?.Show();
		}

		/// <summary>
		/// The "IN" row has no plugin in its Tag and is never removed.
		/// </summary>
		private void tsmRemoveEffect_Click(object sender, EventArgs e) {
			if (lvEffectsChain.SelectedItems.Count <= 0 || lvEffectsChain.SelectedItems[0].Tag == null)
				return;
			lvEffectsChain.Items.Remove(lvEffectsChain.SelectedItems[0]);
			SoundProcessor.SaveEffectsChain();
		}

		private ListViewItem SelectedTag => lvTags.SelectedItems.Count > 0 ? lvTags.SelectedItems[0] : null;

		/// <summary>
		/// Records again the clip already linked to the tag at that speed, or a new clip that is
		/// then linked to it.
		/// </summary>
		private void RecordAudioForSelectedTag(int speed) {
			if (SelectedTag != null)
				EditAudio(GetAudioFileName(SelectedTag.Name, speed), SelectedTag.Name, SelectedTag.Text, speed);
		}

		private void tsmRecordAudioForTag_Click(object sender, EventArgs e) => RecordAudioForSelectedTag(0);

		private void tsmRecordAudioHighSpeed_Click(object sender, EventArgs e) => RecordAudioForSelectedTag(1);

		private void EditSelectedTagWithExternalEditor(int speed) {
			// Opens the clip linked to the selected tag at that speed in the external editor, then
			// reports the file as changed.
			string fileName = SelectedTag != null ? GetAudioFileName(SelectedTag.Name, speed) : null;
			if (fileName == null)
				return;
			EditWithExternalEditor(_config, WorkPath + fileName + ".wav");
			_newAudioRecorded = true;
			FileAudioChanged?.Invoke(this, new FileChangedEventArgs(fileName, true));
		}

		private void txtTagEditExternalEditor_Click(object sender, EventArgs e) => EditSelectedTagWithExternalEditor(0);

		private void tsmEditUsingExtEditorHS_Click(object sender, EventArgs e) => EditSelectedTagWithExternalEditor(1);

		private void tsmTagListen_Click(object sender, EventArgs e) {
			// Plays the selected tag's normal-speed clip.
			ListViewItem fileItem = SelectedTag != null ? GetFileItem(SelectedTag.Name, GetVoicesSection(0)) : null;
			if (fileItem != null)
				Play(fileItem.Index, PlayMode.SINGLE);
		}

		/// <summary>
		/// Unlinks the selected tag's clips in every voices section and raises FileTagChanged for
		/// each one.
		/// </summary>
		private void tmsUnlinkTag_Click(object sender, EventArgs e) {
			if (SelectedTag == null)
				return;
			foreach (string section in _voicesSections) {
				ListViewItem fileItem = GetFileItem(SelectedTag.Name, section);
				if (fileItem != null)
					UntagItem(fileItem, section, true);
			}
			UpdateStatusInfo();
		}

		private void tsmPlaySequence_Click(object sender, EventArgs e) {
			Play(0, PlayMode.SEQUENCE);
		}

		private void tsmRemoveMark_Click(object sender, EventArgs e) {
			RemoveMark(SelectedTag);
		}

		private void tsmMarkAsOutdated_Click(object sender, EventArgs e) {
			if (SelectedTag != null)
				MarkTagAsNotOk(SelectedTag.Name);
		}

		/// <summary>
		/// Opens the project again without the recovery question, so it discards the working copies
		/// and reloads from the saved files.
		/// </summary>
		private void tsmRevert_Click(object sender, EventArgs e) {
			if (MessageBox.Show(this, Strings.AllChangesWillBeLost, Strings.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				OpenProjectByName(_projectFileName, false);
		}

		/// <summary>
		/// A normal close stamps the saved project, so the next open offers no recovery.
		/// </summary>
		private void NavigatorBuilder_FormClosing(object sender, FormClosingEventArgs e) {
			if (ProjectModified && MessageBox.Show(this, Strings.AllChangesWillBeLost, Strings.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				e.Cancel = true;
				return;
			}
			UpdateSavedDatetime();
		}

		private void NavigatorBuilder_DragDrop(object sender, DragEventArgs e) {
			// Only the first dropped file is used, and only if its extension is .nbp in any case.
			string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
			if (files != null && files.Length > 0 && Path.GetExtension(files[0]).Equals(".nbp", StringComparison.InvariantCultureIgnoreCase))
				OpenProjectByName(files[0], true);
		}

		private void tsbRefreshAudioSources_Click(object sender, EventArgs e) {
			LoadAudioSources();
		}

		/// <summary>
		/// Each syntax button is named btn + option + Preceed or Follow; the choice is stored in
		/// the tag list's [Syntax] section, 1 when the option follows.
		/// </summary>
		private void btnSyntax_Click(object sender, EventArgs e) {
			Button button = (Button)sender;
			bool follows = button.Name.EndsWith("Follow");
			// For example, btnDifficultiesFollow is 21 characters, and Substring(3, 21-3-6) gives
			// Difficulties.
			string option = button.Name.Substring(3, button.Name.Length - 3 - (follows ? "Follow" : "Preceed").Length);
			SetSyntaxOption((Button)button.Parent.Controls["btn" + option + "Preceed"], (Button)button.Parent.Controls["btn" + option + "Follow"], follows);
			_tagList?.Write(option, follows ? "1" : "0", "Syntax");
			if (option == "Difficulties")
				Notation.DifficultiesFollow = follows;
		}

		private async void tsmUpgradeNotation_Click(object sender, EventArgs e) {
			// The progress callback drives the bar, which is reset once the download finishes.
			await DownloadDefinitions(new Progress<int>(percent => pbWorkerProgress.Value = percent));
			pbWorkerProgress.Value = 0;
		}

		private void tsmLanguageItalian_Click(object sender, EventArgs e) => ChangeLanguage("it");

		private void tsmLanguageEnglish_Click(object sender, EventArgs e) => ChangeLanguage("en");

		private void ChangeLanguage(string language) {
			// Saves the choice and offers to restart the application.
			_config.Write("Language", language, null);
			CheckLanguageMenu(language);
			if (MessageBox.Show(this, Strings.AppRestart, Strings.RestartApplication, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				Application.Restart();
		}
	}
}
