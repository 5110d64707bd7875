/*
 * Extension methods that place UI elements into grid cells through the Grid attached properties
 * and append row and column definitions in bulk. Placement sets the attached row and column before
 * adding to Children. The definition helpers either repeat one definition a given number of times
 * through Repeat or add one per listed size, where null means an Auto row or a default star
 * column.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ChoreoMasterMobile.Helper
{
	public static class GridHelper
	{
		public static void Add(this Panel grid, UIElement element, int row, int column, int rowspan = 1, int columnspan = 1)
		{
			Grid.SetRow(element, row);
			Grid.SetColumn(element, column);
			Grid.SetRowSpan(element, rowspan);
			Grid.SetColumnSpan(element, columnspan);
			grid.Children.Add(element);
		}

		public static void AddInRow(this Panel grid, int row, int startColumn, params UIElement[] elements)
		{
			// Pairs each element with consecutive columns from startColumn, so three elements at
			// startColumn 2 go to columns 2, 3 and 4; spans are left unchanged.
			foreach (var v in elements.Zip(Enumerable.Range(startColumn, elements.Count()), (v, i) => new { v, i }))
			{
				Grid.SetRow(v.v, row);
				Grid.SetColumn(v.v, v.i);
				grid.Children.Add(v.v);
			}
		}

		public static void AddInColumn(this Panel grid, int column, int startRow, params UIElement[] elements)
		{
			foreach (var v in elements.Zip(Enumerable.Range(startRow, elements.Count()), (v, i) => new { v, i }))
			{
				Grid.SetRow(v.v, v.i);
				Grid.SetColumn(v.v, column);
				grid.Children.Add(v.v);
			}
		}

		public static void AddRowDefinitions(this Grid grid, int numberOfRows = 1, int? height = null)
		{
			Action a = () =>
			{
				// A given height becomes a fixed size, so 40 yields a 40-unit row, while null
				// yields an Auto row that sizes to its content.
				grid.RowDefinitions.Add(height == null ? new RowDefinition {Height = new GridLength(1, GridUnitType.Auto)} : new RowDefinition {Height = new GridLength((double) height)});
			};
			a.Repeat(numberOfRows);
		}

		public static void AddColumnDefinitions(this Grid grid, int numberOfColumns = 1, int? width = null)
		{
			Action a = () =>
			{
				grid.ColumnDefinitions.Add(width == null ? new ColumnDefinition() : new ColumnDefinition {Width = new GridLength((double) width)});
			};
			a.Repeat(numberOfColumns);
		}

		public static void AddRowDefinitionsHeights(this Grid grid, params int?[] heights)
		{
			foreach (var height in heights)
				grid.RowDefinitions.Add(height == null ? new RowDefinition {Height = new GridLength(1, GridUnitType.Auto)} : new RowDefinition {Height = new GridLength((double) height)});
		}

		public static void AddColumnDefinitionsWidths(this Grid grid, params int?[] widths)
		{
			foreach (var width in widths)
				grid.ColumnDefinitions.Add(width == null ? new ColumnDefinition() : new ColumnDefinition {Width = new GridLength((double) width)});
		}

		public static void Repeat(this Action a, int times)
		{
			for (int i = 0; i < times; i++)
				a();
		}
	}
}
