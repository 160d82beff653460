/*
 * Tests the keyword store and the keyword dialog. The dialog test types categories and keywords
 * into Frm_KeyWords from inside the dialog's own modal loop and collects the refusals it shows. It
 * then checks that a fresh store reads back what OK saved, and that ImageManager ranks those
 * keywords in a page folder's text. Make builds a store from "category:keyword:keyword" strings
 * for the direct tests of GetKeyWords, GetCategory and Close.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Spider;
using Xunit;

namespace MediaExtractor.Tests
{
	public class KeyWordsTests
	{
		/// <summary>
		/// The store keeps this file in the folder it is given; the dialog test deletes the copy
		/// beside the program before it starts and again in its finally.
		/// </summary>
		const string STR_KWFILE = "KeyWords.csv";

		static string[] Items(ListBox lb)
		{
			// CopyTo into a string array relies on every item being a string; any other item would
			// throw ArrayTypeMismatchException.
			string[] sItems = new string[lb.Items.Count];
			lb.Items.CopyTo(sItems, 0);
			return sItems;
		}

		static string[] Items(ComboBox cbo)
		{
			string[] sItems = new string[cbo.Items.Count];
			cbo.Items.CopyTo(sItems, 0);
			return sItems;
		}

		static void Enter(Form form, string sBox, string sText, string sButton)
		{
			// Calls the button's handler directly, with the form as sender, instead of clicking
			// the button.
			TestSupport.Get<TextBox>(form, sBox).Text = sText;
			TestSupport.Call(form, sButton, form, EventArgs.Empty);
		}

		static void Pick(Form form, string sList, string sItem, string sMenu)
		{
			TestSupport.Get<ListBox>(form, sList).SelectedItem = sItem;
			// With no menu handler the selection alone must refresh the dependent list: picking a
			// category fills listKey.
			if (sMenu != null)
				TestSupport.Call(form, sMenu, form, EventArgs.Empty);
		}

		/// <summary>
		/// Makes categories music, sport and cooking with keywords, as a user would, deletes cooking
		/// and the keyword drum, then OK. Answers the two refusals' messages and music's keywords
		/// before drum went.
		/// </summary>
		static string[] UseKeyWordsDialog(Form dlg, Dialogs d)
		{
			// No category exists yet, so this keyword is refused and its message is the last one
			// answered.
			Enter(dlg, "textAddKW", "guitar", "btnAddKW_Click");
			string sNoCatMsg = d.LastMessage;
			// Categories are typed capitalised but are picked and read back in lower case.
			Enter(dlg, "textAddCat", "Music", "btnAddCat_Click");
			Enter(dlg, "textAddKW", "guitar", "btnAddKW_Click");
			Enter(dlg, "textAddKW", "piano", "btnAddKW_Click");
			Enter(dlg, "textAddKW", "drum", "btnAddKW_Click");
			// Piano is already in music, so entering it again gives the second refusal.
			Enter(dlg, "textAddKW", "piano", "btnAddKW_Click");
			string sSameKWMsg = d.LastMessage;
			Enter(dlg, "textAddCat", "Sport", "btnAddCat_Click");
			Enter(dlg, "textAddKW", "football", "btnAddKW_Click");
			Enter(dlg, "textAddKW", "tennis", "btnAddKW_Click");
			Enter(dlg, "textAddCat", "Cooking", "btnAddCat_Click");
			Enter(dlg, "textAddKW", "pasta", "btnAddKW_Click");
			// Deleting cooking also takes its keyword pasta: the four pastas in news.html below do
			// not rank.
			Pick(dlg, "listCat", "cooking", "menuCatDel_Click");
			Pick(dlg, "listCat", "music", null);
			// listKey shows music's keywords in alphabetical order, not the order they were added
			// in.
			string[] sMusicKWs = Items(TestSupport.Get<ListBox>(dlg, "listKey"));
			Pick(dlg, "listKey", "drum", "menuKWDel_Click");
			TestSupport.Call(dlg, "btnOK_Click", dlg, EventArgs.Empty);
			return new string[] {sNoCatMsg, sSameKWMsg, string.Join(" ", sMusicKWs)};
		}

		[Fact]
		public void KeyWordsMadeInTheDialogFillTheProcessedListsKeywordColumnsMostFrequentFirst()
		{
			string sFile = Path.Combine(Application.StartupPath, STR_KWFILE);
			File.Delete(sFile);
			TestSupport.OnOwnThread(delegate {
				MainForm form = TestSupport.StartMainForm();
				try
				{
					string[] sSeen = null;
					Exception exInDialog = null;
					// Declared before it is assigned so that the callback can read d's messages.
					Dialogs d = null;
					// the dialog is used from its own message loop, so that d's timer answers its message boxes
					d = new Dialogs(delegate(Form dlg)
					{
						if (!(dlg is Frm_KeyWords))
							return false;
						// BeginInvoke runs the steps once the dialog's modal loop is running, so
						// the message boxes its handlers open can be answered. An exception is
						// kept and the dialog closed, so the modal call returns and the assertion
						// below reports it.
						dlg.BeginInvoke((MethodInvoker)delegate
						{
							try
							{
								sSeen = UseKeyWordsDialog(dlg, d);
							}
							catch (Exception ex)
							{
								exInDialog = ex;
								dlg.Close();
							}
						});
						return true;
					});
					using (d)
						TestSupport.Call(form, "KeyWords");
					Assert.Null(exInDialog);
					Assert.Equal(new string[] {"Select a Category first!", "Keyword already exists in list!", "drum guitar piano"}, sSeen);

					// OK saved them: the program's next start finds them as left
					ListBox listCat = new ListBox();
					// A new store over the same folder reads only what the file holds.
					new keywords(Application.StartupPath).FillCategoryListBox(listCat);
					Assert.Equal(new string[] {"music", "sport"}, Items(listCat));

					ImageManager pImageM = TestSupport.Get<ImageManager>(form, "m_pImageManager");
					SpiderSettings pSettings = TestSupport.Get<SpiderSettings>(pImageM, "m_pSettings");
					pImageM.Reset();
					string strUrl = "http://127.0.0.1/band/";
					string sDir = Path.Combine(pSettings.TempOutputPath, pImageM.GetDirforUrl(strUrl));
					// Across both pages: football 2 + 1 (footballs is not the whole word), piano 1
					// + 1, guitar 1 and tennis 1; the three drums were deleted with the keyword.
					File.WriteAllText(Path.Combine(sDir, "index.htm"), "<html><body>Football and Tennis: football, piano. Guitar</body></html>");
					File.WriteAllText(Path.Combine(sDir, "news.html"), "<p>football piano drum drum drum pasta pasta pasta pasta footballs</p>");
					pImageM.updateUrlStatus(strUrl);

					ListView listViewUrl = TestSupport.Get<ListView>(form, "listViewUrl");
					// Cleared so that this entry's row is the only one, at index 0.
					listViewUrl.Items.Clear();
					pImageM.UpdateStatusList(listViewUrl);
					ListViewItem item = listViewUrl.Items[0];
					Assert.Equal(strUrl, item.Text);
					// football 3, piano 2, guitar and tennis 1 each: guitar was added first
					Assert.Equal(new string[] {"football", "piano", "guitar"},
						new string[] {item.SubItems[4].Text, item.SubItems[5].Text, item.SubItems[6].Text});
				}
				finally
				{
					form.Close();
					File.Delete(sFile);
				}
			});
		}

		/// <summary>
		/// The first field of each argument is the category; an argument with no colon makes a
		/// category without keywords. The split is on ':' only, so spaces and commas stay inside
		/// names.
		/// </summary>
		static keywords Make(string sFolder, params string[] sCatKWs)
		{
			keywords kw = new keywords(sFolder);
			foreach (string sCatKW in sCatKWs)
			{
				string[] fields = sCatKW.Split(':');
				CatDataRow catrow = new CatDataRow();
				catrow.sCat = fields[0];
				kw.AddCategory(catrow);
				for (int i = 1; i < fields.Length; i++)
				{
					KWDataRow kwrow = new KWDataRow();
					kwrow.sCat = fields[0];
					kwrow.sKW1 = fields[i];
					kw.AddKeyWord(kwrow);
				}
			}
			return kw;
		}

		[Fact]
		public void GetKeyWordsCountsWholeWordsInAnyCaseOnceAKeywordAndBreaksTiesByTheOrderAdded()
		{
			// car is listed under both categories but is given only once in the result.
			keywords kw = Make(TestSupport.NewFolder(), "a:car:art:zoo", "b:bee:car:red car");
			string sText = "Art party: CAR, cars, Car; red car. art bee zoo";
			// car 3 (not cars), art 2 (not party), zoo and bee and "red car" 1: zoo was added first
			Assert.Equal(new string[] {"car", "art", "zoo"}, kw.GetKeyWords(sText));
			// beehive does not count as bee; places with no keyword are filled with "".
			Assert.Equal(new string[] {"bee", "", ""}, kw.GetKeyWords("beehive bee"));
			Assert.Equal(new string[] {"", "", ""}, kw.GetKeyWords("nothing here"));
		}

		[Fact]
		public void GetCategoryGivesTheCategoryOfMostKeywordsTheFirstKeywordsOnATie()
		{
			keywords kw = Make(TestSupport.NewFolder(), "pets:dog:cat", "music:piano:drum", "zoo:cat");
			// dog gives pets 1, while piano and drum give music 2.
			Assert.Equal("music", kw.GetCategory("dog", "piano", "drum"));
			// cat counts for both pets and zoo, so pets has 2 against zoo 1 and music 1.
			Assert.Equal("pets", kw.GetCategory("cat", "dog", "drum"));
			// drum and dog give music and pets 1 each; the empty keyword counts for nothing, and
			// the tie goes to the first keyword's category.
			Assert.Equal("music", kw.GetCategory("drum", "dog", ""));
			Assert.Equal("", kw.GetCategory("tree", "", ""));
		}

		[Fact]
		public void TheFileIsMadeWhenMissingAndKeepsWhatCloseLeftForTheNextStart()
		{
			string sFolder = TestSupport.NewFolder();
			// Making the store creates the file; "rock, pop" keeps a comma in a .csv, and "empty"
			// has no keywords.
			keywords kw = Make(sFolder, "music:guitar:piano", "rock, pop:bass:guitar", "empty", "gone:flute");
			Assert.True(File.Exists(Path.Combine(sFolder, STR_KWFILE)));
			kw.RemoveCat("gone");
			kw.RemoveKW("piano", "music");
			// The removals reach the next store only through what Close leaves in the file.
			kw.Close();

			keywords kwNext = new keywords(sFolder);
			ListBox lb = new ListBox();
			ComboBox cbo = new ComboBox();
			kwNext.FillCategoryListBox(lb);
			Assert.Equal(new string[] {"music", "rock, pop", "empty"}, Items(lb));
			kwNext.FillComboCat(cbo);
			Assert.Equal(new string[] {"music", "rock, pop", "empty"}, Items(cbo));
			kwNext.FillKeyWordListBox(lb, "rock, pop");
			Assert.Equal(new string[] {"bass", "guitar"}, Items(lb));
			kwNext.FillKeyWordListBox(lb, "music");
			Assert.Equal(new string[] {"guitar"}, Items(lb));
			// An empty category lists the keywords of every category, each only once: guitar is in
			// two but appears once.
			kwNext.FillCombBox(cbo, "");
			Assert.Equal(new string[] {"guitar", "bass"}, Items(cbo));
			kwNext.FillCombBox(cbo, "empty");
			Assert.Empty(Items(cbo));
		}
	}
}
