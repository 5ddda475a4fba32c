/*
 * Edits the shared description configuration through four segment rows, each with a type,
 * all-capitals, editable and truncation setting. Load binds each row's controls to the matching
 * configuration segment and fills each type list from the enum's Description attributes. Type
 * changes are checked against neighbouring rows before they are written to the configuration, and
 * rejected picks are reverted. OK and Apply write the chosen types and save to the database.
 * Closing with unsaved changes asks the user, and a discard reloads the configuration from the
 * database.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rentetix
{
	using ObmeRex;
	using Espir_Properties;
	using Espir_Properties.SAPMMDescriptions;

	public partial class SAPMMDescriptionConfigurationForm : Form
	{
		#region Nested type: Segment

		/// <summary>
		/// Stored in each type combo box's Tag, so one shared handler can tell which row raised an
		/// event and which configuration segment it maps to.
		/// </summary>
		enum Segment
		{
			Segment1,
			Segment2,
			Segment3,
			Segment4
		}
		#endregion

		/// <summary>
		/// The instance returned by GetInstance, which controls edit directly through data binding,
		/// so unsaved edits stay in that instance until it is saved or reloaded.
		/// </summary>
		readonly SAPMMDescriptionConfiguration configuration;

		/// <summary>
		/// While true, SegmentTypeComboBoxSelectedIndexChanged returns at once; it is set during
		/// setup and during a revert so that programmatic selection changes are not checked or
		/// written back.
		/// </summary>
		bool bypassRuleTypeChangeValidation;
		public SAPMMDescriptionConfigurationForm()
		{
			// Set before the controls exist because binding the combo boxes in Load changes their
			// selection and would otherwise run the change checks against half-filled rows.
			this.bypassRuleTypeChangeValidation = true;
			InitializeComponent();
			this.configuration = SAPMMDescriptionConfiguration.GetInstance();
		}

		void SAPMMDescriptionConfigurationFormLoad(object sender, EventArgs e)
		{
			MaximumLengthNumericUpDown.DataBindings.Add("Text", configuration, "TruncationThreshold");

			BindSegment1Controls();
			BindSegment2Controls();
			BindSegment3Controls();
			BindSegment4Controls();

			// Cleared only once all four rows are bound, since the checks read the other rows'
			// combo boxes.
			this.bypassRuleTypeChangeValidation = false;
		}

		void OkButtonClick(object sender, EventArgs e)
		{
			bool savedChanges = this.SaveChanges();

			if (savedChanges)
			{
				Close();
			}
		}

		#region SaveChanges

		bool SaveChanges()
		{
			// Segment 1 must have a real type; when it does not, nothing is saved and false is
			// returned with no message.
			if (Segment1TypeComboBox.SelectedValue == null || ((SAPMMDescriptionSegmentTypes)Segment1TypeComboBox.SelectedValue).Equals(SAPMMDescriptionSegmentTypes.None))
			{
				return false;
			}
			
			// The types are copied from the combo boxes here because they are not data-bound; the
			// other row settings already reach the configuration through their bindings.
			this.configuration.Segment1.Type = (SAPMMDescriptionSegmentTypes)Segment1TypeComboBox.SelectedValue;
			this.configuration.Segment2.Type = (SAPMMDescriptionSegmentTypes)Segment2TypeComboBox.SelectedValue;
			this.configuration.Segment3.Type = (SAPMMDescriptionSegmentTypes)Segment3TypeComboBox.SelectedValue;
			this.configuration.Segment4.Type = (SAPMMDescriptionSegmentTypes)Segment4TypeComboBox.SelectedValue;

			try
			{
				this.configuration.Save(DatabaseBus.GetDatabase());
			}
			catch (Exception e)
			{
				// A failed save is reported and returns false, so OK leaves the form open.
				CYMessageBox.Show(e.Message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
				return false;
			}

			return true;
		}
		#endregion

		void ApplyButtonClick(object sender, EventArgs e)
		{
			// Saves without closing; the result is not used, so a failure is only visible through
			// the message box.
			this.SaveChanges();
		}

		void CancelButtonClick(object sender, EventArgs e)
		{
			Close();
		}
		#region Binding UI load events

		void BindSegment1Controls()
		{
			// The Tag must be set before BindSegmentComboBoxToEnum, which reads it to decide
			// whether None is offered.
			Segment1TypeComboBox.Tag = Segment.Segment1;
			this.BindSegmentComboBoxToEnum(Segment1TypeComboBox, this.configuration.Segment1.Type);
			Segment1AllCapsCheckBox.DataBindings.Add("Checked", this.configuration.Segment1, "AllCapitals");
			Segment1EditableCheckBox.DataBindings.Add("Checked", this.configuration.Segment1, "IsEditable");
			// The empty string is the null value, so a missing TruncateToLength shows as an empty
			// box; OnPropertyChanged pushes the text to the segment as it changes.
			Segment1TruncationTargetTextBox.DataBindings.Add("Text", this.configuration.Segment1, "TruncateToLength", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
		}

		void BindSegment2Controls()
		{
			Segment2TypeComboBox.Tag = Segment.Segment2;
			this.BindSegmentComboBoxToEnum(Segment2TypeComboBox, this.configuration.Segment2.Type);
			Segment2AllCapsCheckBox.DataBindings.Add("Checked", this.configuration.Segment2, "AllCapitals");
			Segment2EditableCheckBox.DataBindings.Add("Checked", this.configuration.Segment2, "IsEditable");
			Segment2TruncationTargetTextBox.DataBindings.Add("Text", this.configuration.Segment2, "TruncateToLength", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
		}

		void BindSegment3Controls()
		{
			Segment3TypeComboBox.Tag = Segment.Segment3;
			this.BindSegmentComboBoxToEnum(Segment3TypeComboBox, this.configuration.Segment3.Type);
			Segment3AllCapsCheckBox.DataBindings.Add("Checked", this.configuration.Segment3, "AllCapitals");
			Segment3EditableCheckBox.DataBindings.Add("Checked", this.configuration.Segment3, "IsEditable");
			Segment3TruncationTargetTextBox.DataBindings.Add("Text", this.configuration.Segment3, "TruncateToLength", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
		}

		void BindSegment4Controls()
		{
			Segment4TypeComboBox.Tag = Segment.Segment4;
			this.BindSegmentComboBoxToEnum(Segment4TypeComboBox, this.configuration.Segment4.Type);
			Segment4AllCapsCheckBox.DataBindings.Add("Checked", this.configuration.Segment4, "AllCapitals");
			Segment4EditableCheckBox.DataBindings.Add("Checked", this.configuration.Segment4, "IsEditable");
			Segment4TruncationTargetTextBox.DataBindings.Add("Text", this.configuration.Segment4, "TruncateToLength", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
		}

		/// <summary>
		/// Builds a description-to-integer map of every enum member and binds it as the list,
		/// showing the description and using the integer as SelectedValue. Segment 1 is never
		/// offered None. Two members with the same description would make Dictionary.Add throw.
		/// </summary>
		void BindSegmentComboBoxToEnum(ComboBox segmentComboBox, SAPMMDescriptionSegmentTypes selectedType = SAPMMDescriptionSegmentTypes.None)
		{

			var dictionaryOfTypes = new System.Collections.Generic.Dictionary<string, int>();
			foreach (SAPMMDescriptionSegmentTypes type in Enum.GetValues(typeof(SAPMMDescriptionSegmentTypes)))
			{
				bool isNoneTypeForFirstSegment = (Segment)segmentComboBox.Tag == Segment.Segment1 && type == SAPMMDescriptionSegmentTypes.None;

				string description = GetSAPMMDescriptionSegmentTypesDescription(type);

				if (!isNoneTypeForFirstSegment)
				{
					dictionaryOfTypes.Add(description, (int)type);
				}
			}

			segmentComboBox.DisplayMember = "Key";
			segmentComboBox.ValueMember = "Value";
			segmentComboBox.DataSource = new BindingSource(dictionaryOfTypes, null);

			// Cast to int so it matches the integer values in the map.
			segmentComboBox.SelectedValue = (int)selectedType;
		}

		string GetSAPMMDescriptionSegmentTypesDescription(SAPMMDescriptionSegmentTypes type)
		{
			// Looks up the enum member's field by name and reads its Description attribute; a
			// member without one throws ArgumentException.
			var fieldInfo = typeof(SAPMMDescriptionSegmentTypes).GetField(type.ToString());
			var descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));

			if (descriptionAttribute == null)
			{
				throw new ArgumentException("The specified type has no Description attribute.", "type");
			}

			return descriptionAttribute.Description;
		}

		#endregion

		#region Form Closing

		void SAPMMDescriptionConfigurationFormClosing(object sender, FormClosingEventArgs e)
		{
			if (!this.configuration.IsDirty)
			{
				return;
			}

			// A Yes answer discards the changes; any other answer cancels the close so the user
			// stays on the form.
			string userChoice = CYMessageBox.Show(ESPIRText.DialogCancelMessageUnsavedChanges, Application.ProductName, CYMessageBox.CYButtons.YesNo, CYMessageBox.CYIcon.Warning);
			bool discardChanges = (userChoice.ToUpperInvariant().Equals("YES"));
			if (discardChanges)
			{
				// Reload the configuration, since the cancelled changes are in the configuration instance...
				SAPMMDescriptionConfiguration.GetInstance().Load(DatabaseBus.GetDatabase(), ESPIR_Environment.RegionCode);
			}

			e.Cancel = !discardChanges;
		}
		#endregion

		#region Combobox Validation

		void SegmentTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.bypassRuleTypeChangeValidation)
			{
				return;
			}

			var comboBox = sender as ComboBox;
			if (comboBox == null)
			{
				throw new ArgumentNullException("sender", ESPIRText.BoMTitleConfigurationSenderNotAComboBox);
			}

			// The new type is read before the check so the warning can name the rejected type.
			var segment = (Segment)comboBox.Tag;
			var segmentType = (SAPMMDescriptionSegmentTypes)comboBox.SelectedValue;
			
			bool typeChangeIsAllowed = AllowSegmentTypeChange(comboBox);

			if (!typeChangeIsAllowed)
			{
				this.ShowSegmentTypeChangedNotAllowedMessage(segment, segmentType);
				// Reverting the selection raises SelectedIndexChanged again, so the flag is set
				// around it to stop that second event from being checked or applied.
				this.bypassRuleTypeChangeValidation = true;
				this.ResetSegmentType(comboBox);
				this.bypassRuleTypeChangeValidation = false;
				return;
			}

			switch (segment)
			{
				case Segment.Segment1:
					this.configuration.Segment1.Type = segmentType;
					break;
				case Segment.Segment2:
					this.configuration.Segment2.Type = segmentType;
					break;
				case Segment.Segment3:
					this.configuration.Segment3.Type = segmentType;
					break;
				case Segment.Segment4:
					this.configuration.Segment4.Type = segmentType;
					break;
			}

			// The row's other controls are refreshed from the segment after its type is set, so
			// they show whatever the segment holds after the assignment.
			this.UpdateSegmentRuleControls(segment);
		}

		void UpdateSegmentRuleControls(Segment segment)
		{
			switch (segment)
			{
				case Segment.Segment1:
					Segment1AllCapsCheckBox.Checked = this.configuration.Segment1.AllCapitals;
					Segment1EditableCheckBox.Checked = this.configuration.Segment1.IsEditable;
					// A missing truncation length shows as an empty box; a value such as 12 is
					// written with the invariant culture as "12".
					Segment1TruncationTargetTextBox.Text = this.configuration.Segment1.TruncateToLength.HasValue ? this.configuration.Segment1.TruncateToLength.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
					break;
				case Segment.Segment2:
					Segment2AllCapsCheckBox.Checked = this.configuration.Segment2.AllCapitals;
					Segment2EditableCheckBox.Checked = this.configuration.Segment2.IsEditable;
					Segment2TruncationTargetTextBox.Text = this.configuration.Segment2.TruncateToLength.HasValue ? this.configuration.Segment2.TruncateToLength.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
					break;
				case Segment.Segment3:
					Segment3AllCapsCheckBox.Checked = this.configuration.Segment3.AllCapitals;
					Segment3EditableCheckBox.Checked = this.configuration.Segment3.IsEditable;
					Segment3TruncationTargetTextBox.Text = this.configuration.Segment3.TruncateToLength.HasValue ? this.configuration.Segment3.TruncateToLength.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
					break;
				case Segment.Segment4:
					Segment4AllCapsCheckBox.Checked = this.configuration.Segment4.AllCapitals;
					Segment4EditableCheckBox.Checked = this.configuration.Segment4.IsEditable;
					Segment4TruncationTargetTextBox.Text = this.configuration.Segment4.TruncateToLength.HasValue ? this.configuration.Segment4.TruncateToLength.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
					break;
			}
		}

		/// <summary>
		/// Puts back the type still held by the configuration, which was not touched because the
		/// rejected change never reached it.
		/// </summary>
		void ResetSegmentType(ComboBox comboBox)
		{
			var segment = (Segment)comboBox.Tag;
			switch (segment)
			{
				case Segment.Segment1:
					comboBox.SelectedValue = (int)this.configuration.Segment1.Type;
					break;
				case Segment.Segment2:
					comboBox.SelectedValue = (int)this.configuration.Segment2.Type;
					break;
				case Segment.Segment3:
					comboBox.SelectedValue = (int)this.configuration.Segment3.Type;
					break;
				case Segment.Segment4:
					comboBox.SelectedValue = (int)this.configuration.Segment4.Type;
					break;
			}
		}

		void ShowSegmentTypeChangedNotAllowedMessage(Segment segment, SAPMMDescriptionSegmentTypes type)
		{
			// Starts at "1" so the message still has a number if the switch matches no case.
			string segmentString = "1";
			switch (segment)
			{
				case Segment.Segment1:
					segmentString = "1";
					break;
				case Segment.Segment2:
					segmentString = "2";
					break;
				case Segment.Segment3:
					segmentString = "3";
					break;
				case Segment.Segment4:
					segmentString = "4";
					break;
			}

			string typeString = this.GetBoMTitleSegmentTypesDescription(type);

			CYMessageBox.Show(string.Format(ESPIRText.BoMTitleConfigurationChangeToNoneNotAllowed, segmentString, typeString), Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
		}

		/// <summary>
		/// Reads the Description attribute the same way as
		/// GetSAPMMDescriptionSegmentTypesDescription, to name the rejected type in the warning.
		/// </summary>
		string GetBoMTitleSegmentTypesDescription(SAPMMDescriptionSegmentTypes type)
		{
			var fieldInfo = typeof(SAPMMDescriptionSegmentTypes).GetField(type.ToString());
			var descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));

			if (descriptionAttribute == null)
			{
				throw new ArgumentException("The specified type has no Description attribute.", "type");
			}

			return descriptionAttribute.Description;
		}
		#endregion

		#region AllowSegmentTypeChange

		/// <summary>
		/// Keeps the set types contiguous from segment 1 by reading the other rows' current combo
		/// box selections. Setting segment 2 or 3 to None is allowed only when the next row is
		/// already None; segment 4 falls through to the second check. Any other change to rows 2 to
		/// 4 needs the previous row to be set. For example, with segment 3 = None and segment 4
		/// set, changing segment 3 to anything is allowed, but setting segment 4 to None is
		/// refused.
		/// </summary>
		bool AllowSegmentTypeChange(ComboBox segmentComboBox)
		{
			bool typeWillBeSettoNone = ((SAPMMDescriptionSegmentTypes)segmentComboBox.SelectedValue == SAPMMDescriptionSegmentTypes.None);
			if (typeWillBeSettoNone)
			{
				var segment = (Segment)segmentComboBox.Tag;
				switch (segment)
				{
					case Segment.Segment2:
						return (SAPMMDescriptionSegmentTypes)Segment3TypeComboBox.SelectedValue == SAPMMDescriptionSegmentTypes.None;
					case Segment.Segment3:
						return (SAPMMDescriptionSegmentTypes)Segment4TypeComboBox.SelectedValue == SAPMMDescriptionSegmentTypes.None;
				}
			}

			switch ((Segment)segmentComboBox.Tag)
			{
				case Segment.Segment2:
					// Segment 1 is also checked for null, since it may have no selection.
					return Segment1TypeComboBox.SelectedValue != null && (SAPMMDescriptionSegmentTypes)Segment1TypeComboBox.SelectedValue != SAPMMDescriptionSegmentTypes.None;
				case Segment.Segment3:
					return (SAPMMDescriptionSegmentTypes)Segment2TypeComboBox.SelectedValue != SAPMMDescriptionSegmentTypes.None;
				case Segment.Segment4:
					return (SAPMMDescriptionSegmentTypes)Segment3TypeComboBox.SelectedValue != SAPMMDescriptionSegmentTypes.None;
				default:
					// Segment 1 has no previous row, and None is not in its list, so any of its
					// changes pass.
					return true;
			}
		}
		#endregion

		#region Overflow textbox validation

		void Segment1TruncationTargetTextBoxValidating(object sender, CancelEventArgs e)
		{
			// Cancelling the Validating event keeps focus in the box until the value is valid.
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

		bool ValidateSegmentOverflowTextBox(TextBox segmentTextBox)
		{
			// Clears every error icon on the form, not only the one for this box.
			this.OverflowErrorProvider.Clear();
			string textBoxString = segmentTextBox.Text.Trim();
			// Empty or blank text is valid and means no truncation target.
			if (string.IsNullOrEmpty(textBoxString))
			{
				return true;
			}
			
			bool validationPassed = true;
			int index;
			// Accepts only a whole number from 1 to 99: "07" passes as 7, while "0", "-1" or "ab"
			// fail and show the error next to the box.
			bool tryParseResult = Int32.TryParse(textBoxString, out index);
			if (!tryParseResult)
			{
				validationPassed = false;
			}

			if (tryParseResult)
			{
				if (index < 1 || index > 99)
				{
					validationPassed = false;
				}
			}

			if (!validationPassed)
			{
				this.OverflowErrorProvider.SetError(segmentTextBox, ESPIRText.SegmentOverflowMustBeEmptyOrNumberBetween1And99);
			}

			return validationPassed;
		}
		#endregion
	}
}
