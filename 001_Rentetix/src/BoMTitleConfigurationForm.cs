/*
 * Lets the user edit a bill-of-materials title made of up to four segments, each with a type, an
 * all-capitals flag, an editable flag and an optional truncation length, plus a maximum overall
 * length. Load binds the controls directly to the configuration object, so edits change it at
 * once, while type changes go through SegmentTypeComboBoxSelectedIndexChanged to enforce that
 * segments are filled from segment 1 upward. SaveChanges writes the configuration to the database.
 * On closing with unsaved edits, the user either discards them by reloading from the database or
 * stays on the form.
 */
using System;
using System.Windows.Forms;
using ObmeRex;
using Espir_Properties;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Globalization;

namespace Rentetix
{
	public partial class BoMTitleConfigurationForm : Form
	{
		/// <summary>
		/// Shared configuration instance that every binding reads and writes; edits land here
		/// immediately, not only on save.
		/// </summary>
		private readonly BoMTitleConfiguration configuration;
		/// <summary>
		/// While true, SegmentTypeComboBoxSelectedIndexChanged returns at once. Setting DataSource
		/// and SelectedValue during binding, and resetting a refused choice, raise
		/// SelectedIndexChanged, which must not be treated as a user change.
		/// </summary>
		private bool bypassRuleTypeChangeValidation;

		public BoMTitleConfigurationForm()
		{
			// Set before InitializeComponent, because that call wires the SelectedIndexChanged
			// handlers; the flag stays true until Load has bound every segment.
			this.bypassRuleTypeChangeValidation = true;
			this.InitializeComponent();
			this.configuration = BoMTitleConfiguration.GetInstance();
		}

		void BoMTitleConfigurationForm_Load(object sender, EventArgs e)
		{
			Text = $"Configuration {ESPIRText.EquipmentBoMTitle}";

			// The spin box's Text is bound to TruncationThreshold; its designer minimum of 2
			// limits what can be entered.
			MaximumLengthNumericUpDown.DataBindings.Add("Text", configuration, nameof(configuration.TruncationThreshold));

			this.BindSegment1Controls();
			this.BindSegment2Controls();
			this.BindSegment3Controls();
			this.BindSegment4Controls();

			// Only from here on are combo box changes validated and written to the configuration.
			this.bypassRuleTypeChangeValidation = false;
		}

		void OkButtonClick(object sender, EventArgs e)
		{
			if (SaveChanges())
			{
				Close();
			}
		}

		void ApplyButton_Click(object sender, EventArgs e)
		{
			SaveChanges();
		}

		void DoCancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		void BoMTitleConfigurationForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// If the user answers Yes, the in-memory edits are thrown away by reloading the
			// configuration, and the form closes. If the user answers No, e.Cancel becomes true
			// and the form stays open. This check runs for OK and Cancel alike.
			if (this.configuration.IsDirty)
			{
				var result = CYMessageBox.Show(ESPIRText.DialogCancelMessageUnsavedChanges, Application.ProductName, CYMessageBox.CYButtons.YesNo, CYMessageBox.CYIcon.Warning);
				// The message box returns the button text as a string, so the comparison is
				// upper-cased to ignore case.
				var stopClosingEvent = result.ToUpperInvariant().Equals("YES");
				if (stopClosingEvent)
				{
					BoMTitleConfiguration.GetInstance().Load(DatabaseBus.GetDatabase(), ESPIR_Environment.RegionCode);
				}
				e.Cancel = !stopClosingEvent;
			}
		}

		/// <summary>
		/// Values stored in each type combo box's Tag, so one shared handler can tell which segment
		/// raised the event.
		/// </summary>
		enum Segment
		{
			Segment1,
			Segment2,
			Segment3,
			Segment4
		}

		void SegmentTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			if (bypassRuleTypeChangeValidation)
			{
				return;
			}

			var comboBox = sender as ComboBox;
			if (comboBox == null)
			{
				throw new ArgumentNullException(nameof(sender), ESPIRText.BoMTitleConfigurationSenderNotAComboBox);
			}
			// Tag is set in the BindSegmentN methods; the handler depends on those methods having
			// run before the flag is cleared.
			var segment = (Segment)comboBox.Tag;
			var type = (BoMTitleSegmentTypes)comboBox.SelectedValue;

			// A refused change is rolled back by reselecting the type still stored in the
			// configuration, since the assignment below has not happened yet. The flag is raised
			// around the reset so the rollback does not re-enter this handler.
			if (!this.AllowSegmentTypeChange(comboBox))
			{
				ShowSegmentTypeChangedNotAllowedMessage(segment, type);

				this.bypassRuleTypeChangeValidation = true;
				this.ResetSegmentType(comboBox);
				this.bypassRuleTypeChangeValidation = false;

				return;
			}

			switch (segment)
			{
				case Segment.Segment1:
					configuration.Segment1.Type = type;
					break;
				case Segment.Segment2:
					configuration.Segment2.Type = type;
					break;
				case Segment.Segment3:
					configuration.Segment3.Type = type;
					break;
				case Segment.Segment4:
					configuration.Segment4.Type = type;
					break;
			}
			// Reads AllCapitals, IsEditable and TruncateToLength back from the segment after the
			// type is assigned, so the controls show whatever values the segment holds at that
			// point.
			this.UpdateSegmentRuleControls(segment);
		}

		void UpdateSegmentRuleControls(Segment segment)
		{
			switch (segment)
			{
				case Segment.Segment1:
					Segment1AllCapsCheckBox.Checked = configuration.Segment1.AllCapitals;
					Segment1EditableCheckBox.Checked = configuration.Segment1.IsEditable;
					// A null length shows as empty text; invariant culture keeps the digits free
					// of local formatting.
					Segment1TruncationTargetTextBox.Text = configuration.Segment1.TruncateToLength.HasValue ? configuration.Segment1.TruncateToLength.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
					break;
				case Segment.Segment2:
					Segment2AllCapsCheckBox.Checked = configuration.Segment2.AllCapitals;
					Segment2EditableCheckBox.Checked = configuration.Segment2.IsEditable;
					Segment2TruncationTargetTextBox.Text = configuration.Segment2.TruncateToLength.HasValue ? configuration.Segment2.TruncateToLength.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
					break;
				case Segment.Segment3:
					Segment3AllCapsCheckBox.Checked = configuration.Segment3.AllCapitals;
					Segment3EditableCheckBox.Checked = configuration.Segment3.IsEditable;
					Segment3TruncationTargetTextBox.Text = configuration.Segment3.TruncateToLength.HasValue ? configuration.Segment3.TruncateToLength.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
					break;
				case Segment.Segment4:
					Segment4AllCapsCheckBox.Checked = configuration.Segment4.AllCapitals;
					Segment4EditableCheckBox.Checked = configuration.Segment4.IsEditable;
					Segment4TruncationTargetTextBox.Text = configuration.Segment4.TruncateToLength.HasValue ? configuration.Segment4.TruncateToLength.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
					break;
			}
		}

		void ShowSegmentTypeChangedNotAllowedMessage(Segment segment, BoMTitleSegmentTypes type)
		{
			// Starts as "1" so the variable always has a value; the switch then sets the real
			// number.
			var segmentNumber = "1";
			switch (segment)
			{
				case Segment.Segment1:
					segmentNumber = "1";
					break;
				case Segment.Segment2:
					segmentNumber = "2";
					break;
				case Segment.Segment3:
					segmentNumber = "3";
					break;
				case Segment.Segment4:
					segmentNumber = "4";
					break;
			}

			var title = GetBoMTitleSegmentTypesDescription(type);
			// The message gets the segment number and the description of the type that was
			// refused.
			CYMessageBox.Show(string.Format(ESPIRText.BoMTitleConfigurationChangeToNoneNotAllowed, segmentNumber, title), Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
		}

		void ResetSegmentType(ComboBox comboBox)
		{
			var segment = (Segment)comboBox.Tag;
			switch (segment)
			{
				case Segment.Segment1:
					comboBox.SelectedValue = (int)configuration.Segment1.Type;
					break;
				case Segment.Segment2:
					comboBox.SelectedValue = (int)configuration.Segment2.Type;
					break;
				case Segment.Segment3:
					comboBox.SelectedValue = (int)configuration.Segment3.Type;
					break;
				case Segment.Segment4:
					comboBox.SelectedValue = (int)configuration.Segment4.Type;
					break;
			}
		}

		/// <summary>
		/// Keeps the used segments contiguous from segment 1. A segment may become None only if the
		/// next one is None (segment 4 always may), and may take a real type only if the previous
		/// one is not None (segment 1 always may). Example: with 1 and 2 set and 3 and 4 None,
		/// setting 3 is allowed, clearing 2 is allowed, and clearing 1 is refused.
		/// </summary>
		bool AllowSegmentTypeChange(ComboBox segmentComboBox)
		{
			if ((BoMTitleSegmentTypes)segmentComboBox.SelectedValue == BoMTitleSegmentTypes.None)
			{
				var segment = (Segment)segmentComboBox.Tag;
				switch (segment)
				{
					case Segment.Segment1:
						return (BoMTitleSegmentTypes)this.Segment2TypeComboBox.SelectedValue == BoMTitleSegmentTypes.None;
					case Segment.Segment2:
						return (BoMTitleSegmentTypes)this.Segment3TypeComboBox.SelectedValue == BoMTitleSegmentTypes.None;
					case Segment.Segment3:
						return (BoMTitleSegmentTypes)this.Segment4TypeComboBox.SelectedValue == BoMTitleSegmentTypes.None;
					default:
						return true;
				}
			}

			switch ((Segment)segmentComboBox.Tag)
			{
				case Segment.Segment2:
					return (BoMTitleSegmentTypes)this.Segment1TypeComboBox.SelectedValue != BoMTitleSegmentTypes.None;
				case Segment.Segment3:
					return (BoMTitleSegmentTypes)this.Segment2TypeComboBox.SelectedValue != BoMTitleSegmentTypes.None;
				case Segment.Segment4:
					return (BoMTitleSegmentTypes)this.Segment3TypeComboBox.SelectedValue != BoMTitleSegmentTypes.None;
			}
			return true;
		}

		/// <summary>
		/// The combo box selections are copied into the segments again before saving. Apply ignores
		/// the result; OK closes only when the save succeeds, so a failed save shows the error and
		/// leaves the form open.
		/// </summary>
		bool SaveChanges()
		{
			configuration.Segment1.Type = (BoMTitleSegmentTypes)this.Segment1TypeComboBox.SelectedValue;
			configuration.Segment2.Type = (BoMTitleSegmentTypes)this.Segment2TypeComboBox.SelectedValue;
			configuration.Segment3.Type = (BoMTitleSegmentTypes)this.Segment3TypeComboBox.SelectedValue;
			configuration.Segment4.Type = (BoMTitleSegmentTypes)this.Segment4TypeComboBox.SelectedValue;

			try
			{
				configuration.Save(DatabaseBus.GetDatabase());
			}
			catch (Exception ex)
			{
				CYMessageBox.Show(ex.Message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
				return false;
			}
			return true;
		}

		void BindSegment1Controls()
		{
			Segment1TypeComboBox.Tag = Segment.Segment1;
			BindSegmentComboBoxToEnum(Segment1TypeComboBox, configuration.Segment1.Type);
			Segment1AllCapsCheckBox.DataBindings.Add("Checked", configuration.Segment1, nameof(configuration.Segment1.AllCapitals));
			Segment1EditableCheckBox.DataBindings.Add("Checked", configuration.Segment1, nameof(configuration.Segment1.IsEditable));
			// Formatting is on and the null value is an empty string, so clearing the box stores
			// null in TruncateToLength and a null length displays as empty. OnPropertyChanged
			// pushes each keystroke to the configuration, subject to the Validating handler.
			Segment1TruncationTargetTextBox.DataBindings.Add("Text", configuration.Segment1, nameof(configuration.Segment1.TruncateToLength), true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
		}

		void BindSegment2Controls()
		{
			Segment2TypeComboBox.Tag = Segment.Segment2;
			BindSegmentComboBoxToEnum(Segment2TypeComboBox, configuration.Segment2.Type);
			Segment2AllCapsCheckBox.DataBindings.Add("Checked", configuration.Segment2, nameof(configuration.Segment2.AllCapitals));
			Segment2EditableCheckBox.DataBindings.Add("Checked", configuration.Segment2, nameof(configuration.Segment2.IsEditable));
			Segment2TruncationTargetTextBox.DataBindings.Add("Text", configuration.Segment2, nameof(configuration.Segment2.TruncateToLength), true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
		}

		void BindSegment3Controls()
		{
			Segment3TypeComboBox.Tag = Segment.Segment3;
			BindSegmentComboBoxToEnum(Segment3TypeComboBox, configuration.Segment3.Type);
			Segment3AllCapsCheckBox.DataBindings.Add("Checked", configuration.Segment3, nameof(configuration.Segment3.AllCapitals));
			Segment3EditableCheckBox.DataBindings.Add("Checked", configuration.Segment3, nameof(configuration.Segment3.IsEditable));
			Segment3TruncationTargetTextBox.DataBindings.Add("Text", configuration.Segment3, nameof(configuration.Segment3.TruncateToLength), true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
		}

		void BindSegment4Controls()
		{
			Segment4TypeComboBox.Tag = Segment.Segment4;
			BindSegmentComboBoxToEnum(Segment4TypeComboBox, configuration.Segment4.Type);
			Segment4AllCapsCheckBox.DataBindings.Add("Checked", configuration.Segment4, nameof(configuration.Segment4.AllCapitals));
			Segment4EditableCheckBox.DataBindings.Add("Checked", configuration.Segment4, nameof(configuration.Segment4.IsEditable));
			Segment4TruncationTargetTextBox.DataBindings.Add("Text", configuration.Segment4, nameof(configuration.Segment4.TruncateToLength), true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
		}

		/// <summary>
		/// Displays each type's Description text and uses its integer value as SelectedValue. The
		/// dictionary is keyed by description, so two types with the same description would make
		/// Add throw.
		/// </summary>
		void BindSegmentComboBoxToEnum(ComboBox segmentComboBox, BoMTitleSegmentTypes selectedType = BoMTitleSegmentTypes.None)
		{
			var dictionary = new Dictionary<string, int>();

			foreach (BoMTitleSegmentTypes type in Enum.GetValues(typeof(BoMTitleSegmentTypes)))
			{
				var key = GetBoMTitleSegmentTypesDescription(type);
				dictionary.Add(key, (int)type);
			}

			segmentComboBox.DisplayMember = "Key";
			segmentComboBox.ValueMember = "Value";
			// Assigning the DataSource selects an item and raises SelectedIndexChanged, which the
			// bypass flag absorbs during Load.
			segmentComboBox.DataSource = new BindingSource(dictionary, null);

			segmentComboBox.SelectedValue = (int)selectedType;
		}

		/// <summary>
		/// Looks up the enum field by name through reflection. A type without a Description
		/// attribute throws, which during Load would stop the binding.
		/// </summary>
		string GetBoMTitleSegmentTypesDescription(BoMTitleSegmentTypes type)
		{
			var field = typeof(BoMTitleSegmentTypes).GetField(type.ToString());
			var descriptionAttribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
			if (descriptionAttribute == null)
			{
				throw new ArgumentException("The specified type has no Description attribute.", nameof(type));
			}
			return descriptionAttribute.Description;
		}

		void Segment1TruncationTargetTextBoxValidating(object sender, CancelEventArgs e)
		{
			e.Cancel = !this.ValidateSegmentOverflowTextBox(Segment1TruncationTargetTextBox);
		}

		void Segment2TruncationTargetTextBoxValidating(object sender, CancelEventArgs e)
		{
			e.Cancel = !this.ValidateSegmentOverflowTextBox(Segment2TruncationTargetTextBox);
		}

		void Segment3TruncationTargetTextBoxValidating(object sender, CancelEventArgs e)
		{
			e.Cancel = !this.ValidateSegmentOverflowTextBox(Segment3TruncationTargetTextBox);
		}

		void Segment4TruncationTargetTextBoxValidating(object sender, CancelEventArgs e)
		{
			e.Cancel = !this.ValidateSegmentOverflowTextBox(Segment4TruncationTargetTextBox);
		}

		/// <summary>
		/// Empty or blank text is accepted and means no truncation; anything else must parse as an
		/// integer from 1 to 99. For example, "12" passes, while "0" and "ab" fail. On failure, the
		/// error icon is set and the caller cancels Validating, so focus stays in the box.
		/// </summary>
		bool ValidateSegmentOverflowTextBox(TextBox segmentTextBox)
		{
			// Clears every error on the shared provider, so at most one box shows an error at a
			// time.
			this.OverflowErrorProvider.Clear();

			var value = segmentTextBox.Text.Trim();
			if (string.IsNullOrEmpty(value))
			{
				return true;
			}

			var textIsValid = true;
			var valueInt = 0;
			var isValidInt = int.TryParse(value, out valueInt);
			if (!isValidInt)
			{
				textIsValid = false;
			}
			if (isValidInt)
			{
				if (valueInt < 1 || valueInt > 99)
				{
					textIsValid = false;
				}
			}

			if (!textIsValid)
			{
				OverflowErrorProvider.SetError(segmentTextBox, ESPIRText.SegmentOverflowMustBeEmptyOrNumberBetween1And99);
			}
			return textIsValid;
		}
	}
}
