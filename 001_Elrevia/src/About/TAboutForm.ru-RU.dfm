object AboutForm: TAboutForm
  Left = 300
  Top = 200
  Width = 420
  Height = 120
  Caption = 'О программе'
  object Label1: TLabel
    Left = 16
    Top = 24
    Caption = 'CultureInfo перечисляет культуры, известные .NET, и показывает текущие.'
  end
end
