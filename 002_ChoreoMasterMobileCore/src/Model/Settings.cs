/*
 * Holds editor preferences with their initial values: animation timing, position snapping options,
 * drawing sizes and colours, selection and path display flags, and music and PDF paths. Each
 * setter compares the new value with the stored one and returns early when they are equal.
 * DeepClone builds a fresh instance and copies every property through these setters.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using ChoreoMasterMobile.Core.Interfaces;


namespace ChoreoMasterMobile.Core.Model
{
    /// <summary>
    /// With IsReference, Json.NET writes $id/$ref markers, so a Settings object shared within one
    /// serialized graph comes back as a single instance.
    /// </summary>
    [Newtonsoft.Json.JsonObjectAttribute(IsReference = true)]
    public class Settings : IDeepCloneable<Settings>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stored in milliseconds; the initial value is 250.
        /// </summary>
        private int _animationMilliseconds = 250;
        public int AnimationMilliseconds
        {
            get => _animationMilliseconds;
            set
            {
                // The setter accepts any int, including zero and negative values; no range is
                // enforced here.
                if (_animationMilliseconds == value) { return; }
                _animationMilliseconds = value;
            }
        }


        #region Position Settings

        /// <summary>
        /// Starts at the enum's zero value, because the field has no initializer.
        /// </summary>
        private Direction _frontPosition;
        public Direction FrontPosition
        {
            get => _frontPosition;
            set
            {
                if (_frontPosition == value) { return; }
                _frontPosition = value;
            }
        }

        /// <summary>
        /// Resolution and RotationResolution begin at 2 and 16, and both are enabled by default.
        /// These setters do not check ranges either.
        /// </summary>
        private int _resolution = 2;
        public int Resolution
        {
            get => _resolution;
            set
            {
                if (_resolution == value) { return; }
                _resolution = value;
            }
        }

        private bool _resolutionEnabled = true;
        public bool ResolutionEnabled
        {
            get => _resolutionEnabled;
            set
            {
                if (_resolutionEnabled == value) { return; }
                _resolutionEnabled = value;
            }
        }

        private int _rotationResolution = 16;
        public int RotationResolution
        {
            get => _rotationResolution;
            set
            {
                if (_rotationResolution == value) { return; }
                _rotationResolution = value;
            }
        }

        private bool _rotationResolutionEnabled = true;
        public bool RotationResolutionEnabled
        {
            get => _rotationResolutionEnabled;
            set
            {
                if (_rotationResolutionEnabled == value) { return; }
                _rotationResolutionEnabled = value;
            }
        }

        private bool _rotateAroundOrigin;
        public bool RotateAroundOrigin
        {
            get => _rotateAroundOrigin;
            set
            {
                if (_rotateAroundOrigin == value) { return; }
                _rotateAroundOrigin = value;
            }
        }

        #endregion


        #region View Settings

        /// <summary>
        /// Decimal settings are compared with object.Equals, which boxes both sides and compares
        /// numeric value, so 0.15M and 0.150M count as equal.
        /// </summary>
        private decimal _dancerTransparency = 0.15M;
        public decimal DancerTransparency
        {
            get => _dancerTransparency;
            set
            {
                if (Equals(_dancerTransparency, value)) { return; }
                _dancerTransparency = value;
            }
        }

        private bool _positionsAtSide;
        public bool PositionsAtSide
        {
            get => _positionsAtSide;
            set
            {
                if (_positionsAtSide == value) { return; }
                _positionsAtSide = value;
            }
        }

        /// <summary>
        /// Colour settings are compared through the stored field's own Equals, so what counts as
        /// equal is defined by Paint.
        /// </summary>
        private Paint _floorColor = Paint.LightGray;
        public Paint FloorColor
        {
            get => _floorColor;
            set
            {
                if (_floorColor.Equals(value)) { return; }
                _floorColor = value;
            }
        }

        private decimal _floorLineWidth = .03M;
        public decimal FloorLineWidth
        {
            get => _floorLineWidth;
            set
            {
                if (Equals(_floorLineWidth, value)) { return; }
                _floorLineWidth = value;
            }
        }

        private Paint _floorLineColor = Paint.Black;
        public Paint FloorLineColor
        {
            get => _floorLineColor;
            set
            {
                if (_floorLineColor.Equals(value)) { return; }
                _floorLineColor = value;
            }
        }

        private Paint _defaultDancerColor = Paint.Black;
        public Paint DefaultDancerColor
        {
            get => _defaultDancerColor;
            set
            {
                if (_defaultDancerColor.Equals(value)) { return; }
                _defaultDancerColor = value;
            }
        }

        private decimal _dancerSize = .8M;
        public decimal DancerSize
        {
            get => _dancerSize;
            set
            {
                if (Equals(_dancerSize, value)) { return; }
                _dancerSize = value;
            }
        }

        private decimal _dancerSelectionThickness = 0.1M;
        public decimal DancerSelectionThickness
        {
            get => _dancerSelectionThickness;
            set
            {
                if (Equals(_dancerSelectionThickness, value)) { return; }
                _dancerSelectionThickness = value;
            }
        }

        private bool _musicEditMode;
        public bool MusicEditMode
        {
            get => _musicEditMode;
            set
            {
                if (_musicEditMode == value) { return; }
                _musicEditMode = value;
            }
        }

        /// <summary>
        /// The path setters use ordinal comparison. The static string.Equals accepts null, so
        /// assigning null to an unset path returns early.
        /// </summary>
        private string _musicPathAbsolute;
        public string MusicPathAbsolute
        {
            get => _musicPathAbsolute;
            set
            {
                if (string.Equals(_musicPathAbsolute, value, StringComparison.Ordinal)) { return; }
                _musicPathAbsolute = value;
            }
        }

        private string _musicPathRelative;
        public string MusicPathRelative
        {
            get => _musicPathRelative;
            set
            {
                if (string.Equals(_musicPathRelative, value, StringComparison.Ordinal)) { return; }
                _musicPathRelative = value;
            }
        }

        private bool _showTimestamps = true;
        public bool ShowTimestamps
        {
            get => _showTimestamps;
            set
            {
                if (_showTimestamps == value) { return; }
                _showTimestamps = value;
            }
        }

        private bool _addToSelection;
        public bool AddToSelection
        {
            get => _addToSelection;
            set
            {
                if (_addToSelection == value) { return; }
                _addToSelection = value;
            }
        }

        /// <summary>
        /// The enum is compared through object.Equals, which boxes both values. The result is the
        /// same as comparing them with ==.
        /// </summary>
        private SelectionMode _selectionMode = SelectionMode.Together;
        public SelectionMode SelectionMode
        {
            get => _selectionMode;
            set
            {
                if (Equals(_selectionMode, value))
                {
                    return;
                }
                _selectionMode = value;
            }
        }

        /// <summary>
        /// The previous-path, next-path and curve-edit flags all start as true. The music edit mode
        /// and add-to-selection flags start as false.
        /// </summary>
        private bool _showPathToPrevious = true;
        public bool ShowPathToPrevious
        {
            get => _showPathToPrevious;
            set
            {
                if (_showPathToPrevious == value)
                {
                    return;
                }
                _showPathToPrevious = value;
            }
        }

        private bool _showPathToNext = true;
        public bool ShowPathToNext
        {
            get => _showPathToNext;
            set
            {
                if (_showPathToNext == value)
                {
                    return;
                }
                _showPathToNext = value;
            }
        }

        private bool _curveEditMode = true;
        public bool CurveEditMode
        {
            get => _curveEditMode;
            set
            {
                if (_curveEditMode == value)
                {
                    return;
                }
                _curveEditMode = value;
            }
        }


        /// <summary>
        /// Left null until assigned. DeepClone copies the reference, which is enough because
        /// strings are immutable.
        /// </summary>
        private string _pdfPath;
        public string PdfPath
        {
            get => _pdfPath;
            set
            {
                if (string.Equals(_pdfPath, value, StringComparison.Ordinal)) { return; }
                _pdfPath = value;
            }
        }

        #endregion


        /// <summary>
        /// The object initializer runs each setter on a fresh instance. A value equal to the
        /// default hits the early return, which leaves the default in place, so the clone still
        /// matches. Handlers attached to PropertyChanged are not copied.
        /// </summary>
        public Settings DeepClone()
        {
            return new Settings
            {
                AnimationMilliseconds = this.AnimationMilliseconds,

                FrontPosition = this.FrontPosition,
                Resolution = this.Resolution,
                ResolutionEnabled = this.ResolutionEnabled,
                RotationResolution = this.RotationResolution,
                RotationResolutionEnabled = this.RotationResolutionEnabled,
                RotateAroundOrigin = this.RotateAroundOrigin,

                DancerTransparency = this.DancerTransparency,
                PositionsAtSide = this.PositionsAtSide,
                FloorColor = this.FloorColor,
                FloorLineWidth = this.FloorLineWidth,
                FloorLineColor = this.FloorLineColor,
                DefaultDancerColor = this.DefaultDancerColor,
                DancerSize = this.DancerSize,
                DancerSelectionThickness = this.DancerSelectionThickness,
                MusicEditMode = this.MusicEditMode,

                MusicPathAbsolute = this.MusicPathAbsolute,
                MusicPathRelative = this.MusicPathRelative,

                ShowTimestamps = this.ShowTimestamps,
                AddToSelection = this.AddToSelection,
                SelectionMode = this.SelectionMode,
                ShowPathToPrevious = this.ShowPathToPrevious,
                ShowPathToNext = this.ShowPathToNext,
                CurveEditMode = this.CurveEditMode,
                PdfPath = this.PdfPath,
            };
        }
    }
}
