using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The name rules of the user and island name windows: only letters and digits are kept, and a name must not be
	// empty nor hold an NG word of MasterNgWordText.
	[Collection("Player")]
	public class NameCheckTests
	{
		public NameCheckTests()
		{
			// Every test of the "Player" collection shares the Player's static state, so each one
			// starts from a reset Player.
			Player.Reset();
			// A fresh directory for each test, so nothing another test saved is read back here.
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
			// The master data is built anew, and "ばか" is then its only NG word; the refusals below
			// depend on it.
			MasterDataCenter.Init();
			var ngWord = new MasterNGWordText();
			// The first array names the columns, the second gives the row's values in the same
			// order.
			ngWord.setData(new[] { "id", "text" }, new[] { "1", "ばか" });
			MasterDataCenter.getMasterNGWordText.Add(ngWord.id, ngWord);
		}

		[Fact]
		public void BadWordCheckRefusesAnEmptyNameAndOneHoldingAnNgWord()
		{
			Assert.True(WordCheckManager.BadWordCheck("ミステリーアイランド"));
			Assert.False(WordCheckManager.BadWordCheck(string.Empty));
			Assert.False(WordCheckManager.BadWordCheck("あのばか島"));
		}

		[Fact]
		public void OnlyLettersAndDigitsAreRegular()
		{
			Assert.True(WordCheckManager.IsReglar('島'));
			// The long vowel mark counts as a letter, so katakana names keep it.
			Assert.True(WordCheckManager.IsReglar('ー'));
			Assert.True(WordCheckManager.IsReglar('7'));
			Assert.False(WordCheckManager.IsReglar(' '));
			Assert.False(WordCheckManager.IsReglar('★'));
			// An emoji is two UTF-16 units, and its first unit, a surrogate, is not regular.
			Assert.False(WordCheckManager.IsReglar("😀"[0]));
		}

		// Typing drops the irregular characters (OnChangeName); OK registers the name.
		[Fact]
		public void CreateUserWindowRegistersTheNameWithoutIrregularCharacters()
		{
			string registered = null;
			CreateUserWindowManager window = CreateUserWindow(out UIInput input, out GameObject failure);
			window.SetOnClickOK(name => registered = name);

			// Setting the value raises onChange, and OnChangeName rewrites the value at once,
			// dropping the space and the star.
			input.value = "星の 島★";
			Assert.Equal("星の島", input.value);
			window.Done();

			Assert.Equal("星の島", registered);
			Assert.False(failure.activeSelf);
		}

		[Fact]
		public void CreateUserWindowRefusesAnNgWord()
		{
			string registered = null;
			CreateUserWindowManager window = CreateUserWindow(out UIInput input, out GameObject failure);
			window.SetOnClickOK(name => registered = name);

			input.value = "ばかの島";
			window.Done();

			Assert.Null(registered);
			Assert.True(failure.activeSelf);
		}

		// The window as its prefab links it: the name input (its changes go to OnChangeName), the OK button,
		// the input and failure panels and the labels.
		static CreateUserWindowManager CreateUserWindow(out UIInput input, out GameObject failure)
		{
			var root = new GameObject("CreateUserWindow");
			// The root stays inactive while its fields are linked, so the window's Awake runs only
			// at activation, once everything is set.
			root.SetActive(false);
			CreateUserWindowManager window = root.AddComponent<CreateUserWindowManager>();
			input = Child(root, "NameInput").AddComponent<UIInput>();
			input.onChange.Add(new EventDelegate(window, "OnChangeName"));
			GameObject ok = Child(root, "OkButton");
			ok.AddComponent<BoxCollider>();
			ok.AddComponent<UISprite>();
			failure = Child(root, "Failure");
			Set(window, "_input", Child(root, "Input"));
			Set(window, "_failure", failure);
			Set(window, "nameInput", input);
			Set(window, "OkButton", ok);
			Set(window, "Detail", Child(root, "Detail").AddComponent<UILabel>());
			Set(window, "_failureText", Child(root, "FailureText").AddComponent<UILabel>());
			root.SetActive(true);
			return window;
		}

		static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.parent = parent.transform;
			return child;
		}

		/// <summary>
		/// Private instance fields are found by name, so a renamed field makes GetField return null
		/// and this throws.
		/// </summary>
		static void Set(object target, string field, object value) =>
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
