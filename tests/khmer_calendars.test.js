// The calendar script's rules; it is loaded from its file, as the browser loads it.
const test = require('node:test');
const assert = require('node:assert');
const fs = require('fs');
const vm = require('vm');

vm.runInThisContext(fs.readFileSync(__dirname + '/../src/KhmerCalendars/Resources/khmer_calendars.js', 'utf8'));
const buddhist = (...date) => new KhmerCalendars(new Date(...date)).calendars().buddhistCalendar;
const pick = (b, ...keys) => keys.map((key) => b[key]);

test('lunar dates, counted from 1900 both ways, with the months of a leap-month year', () => {
    assert.deepStrictEqual(pick(buddhist(1899, 11, 31), 'day', 'moonPhase', 'month'), [14, 'រោច', 'មិគសិរ']);
    assert.deepStrictEqual(pick(buddhist(2023, 6, 15), 'day', 'moonPhase', 'month'), [13, 'រោច', 'បឋមាសាឍ']);
});

test('the Buddhist year turns on the day after Visak Bochea', () => {
    assert.deepStrictEqual([buddhist(2023, 4, 4).year, buddhist(2023, 4, 5).year], [2566, 2567]);
});

test('the small era, zodiac and sak turn at the new-year moment', () => {
    assert.deepStrictEqual(pick(buddhist(2024, 3, 13, 22, 23), 'smallEraYear', 'zodiac', 'sak'), [1385, 'ថោះ', 'បញ្ចស័ក']);
    assert.deepStrictEqual(pick(buddhist(2024, 3, 13, 22, 24), 'smallEraYear', 'greatEraYear', 'zodiac', 'sak'), [1386, 1946, 'រោង', 'ឆស័ក']);
});

test('new-year day and time (2024 in JSHelperTests)', () => {
    assert.deepStrictEqual(pick(buddhist(2023, 5), 'newYearDay', 'newYearTime'), [{ day: 9, monthId: 4, isWax: false }, { hour: 16, minute: 0 }]);
    assert.deepStrictEqual(pick(buddhist(2021, 5), 'newYearDay', 'newYearTime'), [{ day: 3, monthId: 5, isWax: true }, { hour: 4, minute: 0 }]);
});

test('worship and shaving days of a 29-day month', () => {
    const worship = [], shaving = [];
    for (let day = 10; day < 39; day++) {
        const b = buddhist(2026, 11, day);
        if (b.worshipDay) worship.push(b.day + b.moonPhase);
        if (b.koarDay) shaving.push(b.day + b.moonPhase);
    }
    assert.deepStrictEqual([worship, shaving], [['8កើត', '15កើត', '8រោច', '14រោច'], ['14កើត', '13រោច']]);
});
